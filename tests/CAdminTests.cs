/*
 * Tests how CAdmin saves and loads through files. Entries are written with WriteIdAdmins and read
 * back by a new CAdmin, and settings are written with WriteAdminParam and reloaded by the
 * constructor. The tests also cover first-start defaults, reading an older plain cfg and rewriting
 * it, and the INI helpers. Each test starts with no ini or cfg file, because the TestFiles base
 * deletes them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace IdAdmin.Tests
{
    public class CAdminTests : TestFiles
    {
        /// <summary>
        /// Only the title, password and comment vary between entries; the id and the registration
        /// date are fixed.
        /// </summary>
        private static CIdData NewData(string strTitle, string strPassWord, string strComment)
        {
            CIdData data = new CIdData();
            data.strTitle = strTitle;
            data.strIdName = "user01";
            data.strPassWord = strPassWord;
            data.strComment = strComment;
            data.strRegDate = "2026/12/14";
            return data;
        }

        [Fact]
        public void EntriesComeBackFromTheEncryptedFile()
        {
            using (CAdmin pAdmin = new CAdmin())
            {
                // The non-ASCII title, the password containing '=' and the two-line comment check
                // that these survive the file round trip. The second entry checks that empty
                // values do too.
                pAdmin.AddIdData(NewData("銀行のサイト", "p@ss=1", "一行目\n二行目"));
                pAdmin.AddIdData(NewData("Mail", "", ""));
                pAdmin.WriteIdAdmins();
            }

            string rawText = File.ReadAllText(CfgFile, Encoding.Default);
            // Neither the title text nor the key name Title000 may appear in the raw file, so the
            // key names must be hidden as well as the values.
            Assert.DoesNotContain("銀行", rawText);
            Assert.DoesNotContain("Title000", rawText);

            using (CAdmin pAdmin = ReadBack())
            {
                Assert.Equal(2, pAdmin.IdDataCount);
                Assert.Equal("銀行のサイト", pAdmin.stIdData[0].strTitle);
                Assert.Equal("user01", pAdmin.stIdData[0].strIdName);
                Assert.Equal("p@ss=1", pAdmin.stIdData[0].strPassWord);
                Assert.Equal("一行目\n二行目", pAdmin.stIdData[0].strComment);
                Assert.Equal("2026/12/14", pAdmin.stIdData[0].strRegDate);
                Assert.Equal("Mail", pAdmin.stIdData[1].strTitle);
                Assert.Equal("", pAdmin.stIdData[1].strPassWord);
            }
        }

        [Fact]
        public void NoPlainTextIsLeftWhenSavingFails()
        {
            // Takes a snapshot of the temp files before saving; any tmp*.tmp file that appears
            // after the failed save fails the assertion at the end.
            string[] before = Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp");
            // A directory at the cfg path makes WriteIdAdmins throw.
            Directory.CreateDirectory(CfgFile);
            try
            {
                using (CAdmin pAdmin = new CAdmin())
                {
                    pAdmin.AddIdData(NewData("Mail", "p@ss=1", ""));
                    Assert.ThrowsAny<Exception>(() => pAdmin.WriteIdAdmins());
                }
            }
            finally
            {
                // Removes the directory so that the next test's File.Delete of CfgFile in the
                // TestFiles constructor does not meet a directory.
                Directory.Delete(CfgFile);
            }

            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), "tmp*.tmp").Except(before));
        }

        [Fact]
        public void SettingsComeBackAndTheBootPasswordIsNotPlain()
        {
            using (CAdmin pAdmin = new CAdmin())
            {
                pAdmin.fTop = 120;
                pAdmin.fLeft = 340;
                pAdmin.intPassChar = 16;
                pAdmin.bootPass = "secret99";
                pAdmin.WriteAdminParam();
                // strGetINI returns the first match, so if the second write appended a duplicate
                // key, fTop would read back as 120. Expecting 121 shows that the key is replaced.
                pAdmin.fTop = 121;
                pAdmin.WriteAdminParam();
            }

            Assert.DoesNotContain("secret99", File.ReadAllText(IniFile));
            // The constructor alone reloads the settings; no read call is needed.
            using (CAdmin pAdmin = new CAdmin())
            {
                Assert.Equal(121, pAdmin.fTop);
                Assert.Equal(340, pAdmin.fLeft);
                Assert.Equal(16, pAdmin.intPassChar);
                Assert.Equal("secret99", pAdmin.bootPass);
            }
        }

        [Fact]
        public void FirstStartHasDefaultSettings()
        {
            // With no ini or cfg present, reading gives no entries and the default settings
            // asserted below.
            using (CAdmin pAdmin = ReadBack())
            {
                Assert.Equal(0, pAdmin.IdDataCount);
                Assert.Equal(10, pAdmin.intPassChar);
                Assert.Equal("0000", pAdmin.bootPass);
                Assert.Equal(0, pAdmin.shCrypt);
            }
        }

        [Fact]
        public void OlderPlainFileIsReadAndRewrittenEncrypted()
        {
            string strCoded;
            using (CAdmin pAdmin = new CAdmin())
            {
                // EncryptCode builds the quoted password text that the older-layout cfg below
                // holds.
                strCoded = pAdmin.EncryptCode("abc123XYZ", 4, 3);
            }
            // FileSys=0 and a cfg with readable keys set up the older layout. After WriteIdAdmins,
            // the test expects FileSys to be 1 and the title to be unreadable in the cfg.
            File.WriteAllText(IniFile, "[IdAdmin]\nFileSys=0\n", Encoding.Default);
            // Comment000=a$b is read back as a line break, so '$' marks a newline in this layout.
            File.WriteAllText(CfgFile, "[IdAdmin]\nRegCount=1\nTitle000=Old\nId000=me\nReg000=2001/01/01\nComment000=a$b\nPass000=\"" + strCoded + "\"\n", Encoding.Default);

            using (CAdmin pAdmin = ReadBack())
            {
                Assert.Equal("abc123XYZ", pAdmin.stIdData[0].strPassWord);
                Assert.Equal("a\nb", pAdmin.stIdData[0].strComment);
                pAdmin.WriteIdAdmins();
            }

            Assert.Equal(1, CommonFunc.intGetINI("IdAdmin", "FileSys", IniFile));
            Assert.DoesNotContain("Old", File.ReadAllText(CfgFile));
            using (CAdmin pAdmin = ReadBack())
            {
                Assert.Equal("abc123XYZ", pAdmin.stIdData[0].strPassWord);
            }
        }

        [Fact]
        public void IniKeysAreReplacedInTheirOwnSection()
        {
            // RegCount=abc parses to 0, and Title000=a=b splits at its first '='. Key exists only
            // under [Other], so looking for it under [IdAdmin] gives "", as does the unknown
            // section None.
            File.WriteAllText(IniFile, "[Other]\nKey=x\n\n[IdAdmin]\nRegCount=abc\nTitle000=a=b\n", Encoding.Default);

            Assert.Equal(0, CommonFunc.lngGetINI("IdAdmin", "RegCount", IniFile));
            Assert.Equal("a=b", CommonFunc.strGetINI("IdAdmin", "Title000", IniFile));
            Assert.Equal("", CommonFunc.strGetINI("IdAdmin", "Key", IniFile));
            Assert.Equal("", CommonFunc.strGetINI("None", "Key", IniFile));

            // Key is replaced in place, Added goes after Key=y and before the blank line, and
            // [New] is appended at the end of the file with its key.
            CommonFunc.WriteINI("Other", "Key", "y", IniFile);
            CommonFunc.WriteINI("Other", "Added", "z", IniFile);
            CommonFunc.WriteINI("New", "Key", "w", IniFile);

            Assert.Equal(new[] { "[Other]", "Key=y", "Added=z", "", "[IdAdmin]", "RegCount=abc", "Title000=a=b", "[New]", "Key=w" },
                File.ReadAllLines(IniFile, Encoding.Default));
        }
    }
}
