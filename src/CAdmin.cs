/*
 * Keeps a list of ID entries (title, ID, password, comment, date) and stores them in a cfg file
 * next to the executable, along with window and boot-password settings in idadmin.ini. The
 * constructor reads the ini first, so shCrypt and bootPass are set before ReadIdAdmins runs.
 * ReadIdAdmins decodes the cfg into a temporary INI file and reads it. WriteIdAdmins goes the
 * other way: it writes the temporary INI, encrypts the whole text into the cfg and sets FileSys to
 * 1 in the ini. AddIdData, DelIdData and SearchIdTitle work on the in-memory list in between.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace IdAdmin
{
    public class CAdmin : IDisposable
    {
        public string cCryptKey;
        public string cCryptIV;
        public int fTop;
        public int fLeft;
        public int intPassChar;
        /// <summary>
        /// FileSys format of the cfg: 0 means plain INI text with each password in the coded form
        /// made by EncryptCode, and 1 means the whole file is TripleDES text.
        /// </summary>
        public short shCrypt;
        public string flIniParam;
        public List<CIdData> stIdData;
        /// <summary>
        /// Kept equal to the number of entries in stIdData by AddIdData and DelIdData; the loops in
        /// this class use it instead of stIdData.Count.
        /// </summary>
        public int IdDataCount;
        /// <summary>
        /// Held as plain text in memory and stored encrypted under BootEntry; FormPass compares
        /// input against it and replaces it.
        /// </summary>
        public string bootPass;
        /// <summary>
        /// Holds the same CIdData objects as stIdData, so edits made through a search result change
        /// the main list too.
        /// </summary>
        public List<CIdData> SearchIdData;

        public enum EnumMode : int
        {
            ModeSet = 0,
            ModeBoot = 1,
        }

        public CAdmin()
        {
            string exeDir = null;
            fTop = 0;
            fLeft = 0;
            // Same fallback of 10 that ReadAdminParam applies when PassChar reads as 0.
            intPassChar = 10;
            cCryptKey = "<crypt-key>";
            cCryptIV = "<crypt-iv>";
            exeDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            flIniParam = exeDir + "\\" + "idadmin.ini";
            stIdData = new List<CIdData>();
            IdDataCount = 0;
            SearchIdData = new List<CIdData>();
            // Called here so shCrypt and bootPass are ready before ReadIdAdmins or the password
            // dialog use them.
            ReadAdminParam();
        }

        //同じタイトルがあれば上書き、なければ追加
        public void AddIdData(CIdData pIdData)
        {
            int sameIndex = -1;
            bool isNew = true;

            // The loop does not stop at the first match, so with duplicate titles the last one is
            // overwritten.
            for (int i = 0; i < IdDataCount; i++)
            {
                if (pIdData.strTitle == stIdData[i].strTitle)
                {
                    sameIndex = i;
                    isNew = false;
                }
            }

            if (!isNew)
            {
                // Fields are copied into the existing object rather than replacing it, so
                // references held in SearchIdData see the new values.
                stIdData[sameIndex].intRegIndex = sameIndex;
                stIdData[sameIndex].strTitle = pIdData.strTitle;
                stIdData[sameIndex].strIdName = pIdData.strIdName;
                stIdData[sameIndex].strPassWord = pIdData.strPassWord;
                stIdData[sameIndex].strComment = pIdData.strComment;
                stIdData[sameIndex].strRegDate = pIdData.strRegDate;
            }
            else
            {
                // A new entry keeps whatever intRegIndex the caller gave it.
                stIdData.Add(pIdData);
                IdDataCount = IdDataCount + 1;
            }
        }

        /// <summary>
        /// delIndex is a position in stIdData, not intRegIndex; an index outside 0..IdDataCount-1
        /// removes nothing, and intRegIndex values are not renumbered.
        /// </summary>
        public void DelIdData(int delIndex)
        {
            List<CIdData> remain = new List<CIdData>();
            int remainCount = 0;

            for (int i = 0; i < IdDataCount; i++)
            {
                if (i != delIndex)
                {
                    remain.Add(stIdData[i]);
                    remainCount = remainCount + 1;
                }
            }

            stIdData = new List<CIdData>();
            IdDataCount = 0;
            for (int i = 0; i < remainCount; i++)
            {
                stIdData.Add(remain[i]);
                IdDataCount = IdDataCount + 1;
            }
        }

        public void SearchIdTitle(string strWord)
        {
            // Lowered before the empty check, so a null word throws here.
            string lowerWord = strWord.ToLower();
            string lowerTitle = "";
            bool found = false;
            int pos = -1;

            SearchIdData.Clear();
            if (strWord == "") return;

            // A title matches if it contains the word as typed, or else if the lowered title
            // contains the lowered word; found stops an entry from being added twice.
            for (int i = 0; i < IdDataCount; i++)
            {
                found = false;
                pos = stIdData[i].strTitle.IndexOf(strWord);
                if (pos > -1)
                {
                    SearchIdData.Add(stIdData[i]);
                    found = true;
                }
                if (!found)
                {
                    lowerTitle = stIdData[i].strTitle.ToLower();
                    pos = lowerTitle.IndexOf(lowerWord);
                    if (pos > -1)
                    {
                        SearchIdData.Add(stIdData[i]);
                    }
                }
            }
        }

        public void InitialCfgFile()
        {
            string cfgFile = RegIdAdminFile();
            // Opening with append false leaves the cfg as an empty file.
            using (StreamWriter sw = new StreamWriter(cfgFile, false))
            {
                sw.Close();
            }
        }

        /// <summary>
        /// Moves the first intDiv characters to the end and subtracts intKey from each one. For
        /// example, "abcde" with div 2 and key 1 becomes "cdeab", then "bcd`a", and then "bcd`a021"
        /// once the suffix is added.
        /// </summary>
        public string EncryptCode(string strRawCode, int intDiv, int intKey)
        {
            string[] parts = new string[2];
            parts[0] = strRawCode.Substring(0, intDiv);
            parts[1] = strRawCode.Substring(intDiv);
            string swapped = parts[1] + parts[0];

            byte[] codes = new byte[swapped.Length];
            for (int i = 0; i < swapped.Length; i++)
            {
                // The text only round-trips while every shifted value stays in 0-127, because
                // Encoding.ASCII turns any other byte into '?'.
                codes[i] = (byte)(swapped[i] - (sbyte)intKey);
            }
            string result = Encoding.ASCII.GetString(codes);
            // Div is padded to two digits, but the key has a fixed width only when it is 0-9, and
            // that fixed layout is what ReadIdAdmins parses.
            result = result + intDiv.ToString("00") + intKey.ToString();
            return result;
        }

        /// <summary>
        /// Reverses EncryptCode without the suffix: the last intDiv characters go back to the front
        /// and intKey is added back. For example, "bcd`a" with div 2 and key 1 becomes "`abcd",
        /// then "abcde".
        /// </summary>
        public string DecryptCode(string strEncCode, int intDiv, int intKey)
        {
            string[] parts = new string[2];
            parts[0] = strEncCode.Substring(0, strEncCode.Length - intDiv);
            parts[1] = strEncCode.Substring(strEncCode.Length - intDiv);
            string swapped = parts[1] + parts[0];

            byte[] codes = new byte[swapped.Length];
            for (int i = 0; i < swapped.Length; i++)
            {
                codes[i] = (byte)(swapped[i] + (sbyte)intKey);
            }
            return Encoding.ASCII.GetString(codes);
        }

        public void ReadIdAdmins()
        {
            string cfgFile = RegIdAdminFile();
            // With no cfg file, nothing is loaded and the list keeps its current contents.
            if (!File.Exists(cfgFile)) return;

            string rawText = "";
            StreamReader sr = new StreamReader(cfgFile, Encoding.Default);
            rawText = sr.ReadToEnd();
            sr.Close();

            string plainText = "";
            // Any shCrypt value other than 0 or 1 leaves plainText empty, so the temporary INI
            // file has no entries.
            switch (shCrypt)
            {
                case 0:
                    plainText = rawText;
                    break;
                case 1:
                    plainText = DecryptData(rawText);
                    break;
            }

            // The INI readers take a file path, so the decoded text has to be written to a
            // temporary file first.
            string tmpFile = CryptIdAdminFile();
            try
            {
                StreamWriter sw = new StreamWriter(tmpFile, false, Encoding.Default);
                sw.Write(plainText);
                sw.Close();

                string section = "IdAdmin";
                // Entries are appended to stIdData, so it should be empty on entry for IdDataCount
                // to match it.
                IdDataCount = CommonFunc.lngGetINI(section, "RegCount", tmpFile);
                for (int i = 0; i < IdDataCount; i++)
                {
                    CIdData data = new CIdData();
                    data.intRegIndex = i;
                    data.strTitle = CommonFunc.strGetINI(section, "Title" + i.ToString("000"), tmpFile);
                    data.strIdName = CommonFunc.strGetINI(section, "Id" + i.ToString("000"), tmpFile);
                    data.strRegDate = CommonFunc.strGetINI(section, "Reg" + i.ToString("000"), tmpFile);
                    data.strComment = CommonFunc.strGetINI(section, "Comment" + i.ToString("000"), tmpFile);
                    // Comments are stored on one line with "$" in place of line breaks.
                    data.strComment = ReturnDollerToCr(data.strComment);

                    switch (shCrypt)
                    {
                        case 0:
                            string codedPass = CommonFunc.strGetINI(section, "Pass" + i.ToString("000"), tmpFile);
                            if (codedPass != "")
                            {
                                // After the first and last characters are dropped, the value is
                                // coded text followed by two div digits and one key digit. For
                                // example, "abcde021" gives coded "abcde", div 2 and key 1.
                                codedPass = codedPass.Substring(1, codedPass.Length - 2);
                                data.strCodedPass = codedPass.Substring(0, codedPass.Length - 3);
                                string divText = codedPass.Substring(codedPass.Length - 3, 2);
                                string keyText = codedPass.Substring(codedPass.Length - 1, 1);
                                int div;
                                int key;
                                // If the digits do not parse, strPassWord is left unset for that
                                // entry.
                                if (int.TryParse(divText, out div) && int.TryParse(keyText, out key))
                                {
                                    data.strPassWord = DecryptCode(data.strCodedPass, div, key);
                                }
                            }
                            break;
                        case 1:
                            // An encrypted cfg holds the passwords as plain values inside the
                            // encrypted text.
                            data.strPassWord = CommonFunc.strGetINI(section, "Pass" + i.ToString("000"), tmpFile);
                            break;
                    }
                    stIdData.Add(data);
                }
            }
            finally
            {
                // 平文の一時ファイルは途中で失敗しても必ず消します
                File.Delete(tmpFile);
            }
        }

        public void WriteIdAdmins()
        {
            // GetTempFileName creates an empty file, so the INI written below starts from nothing.
            string tmpFile = CryptIdAdminFile();
            try
            {
                string section = "IdAdmin";

                CommonFunc.WriteINI(section, "RegCount", IdDataCount.ToString(), tmpFile);
                for (int i = 0; i < IdDataCount; i++)
                {
                    CommonFunc.WriteINI(section, "Title" + i.ToString("000"), stIdData[i].strTitle, tmpFile);
                    CommonFunc.WriteINI(section, "Id" + i.ToString("000"), stIdData[i].strIdName, tmpFile);
                    CommonFunc.WriteINI(section, "Reg" + i.ToString("000"), stIdData[i].strRegDate, tmpFile);
                    CommonFunc.WriteINI(section, "Comment" + i.ToString("000"), ConvCrToDoller(stIdData[i].strComment), tmpFile);
                    CommonFunc.WriteINI(section, "Pass" + i.ToString("000"), stIdData[i].strPassWord, tmpFile);
                }

                string plainText = "";
                StreamReader sr = new StreamReader(tmpFile, Encoding.Default);
                plainText = sr.ReadToEnd();
                sr.Close();

                string cfgFile = RegIdAdminFile();
                // The cfg is always written encrypted, whatever shCrypt was when it was read.
                string encText = EncryptData(plainText);
                StreamWriter sw = new StreamWriter(cfgFile, false, Encoding.Default);
                sw.Write(encText);
                sw.Close();
            }
            finally
            {
                // 平文の一時ファイルは途中で失敗しても必ず消します
                File.Delete(tmpFile);
            }

            // Records the new format in the ini so the next ReadIdAdmins decrypts the file.
            shCrypt = 1;
            WriteAdminParam();
        }

        public void ReadAdminParam()
        {
            string section = "IdAdmin";
            string bootEntry = null;

            fTop = CommonFunc.lngGetINI(section, "FormTop", flIniParam);
            fLeft = CommonFunc.lngGetINI(section, "FormLeft", flIniParam);
            intPassChar = CommonFunc.lngGetINI(section, "PassChar", flIniParam);
            shCrypt = CommonFunc.intGetINI(section, "FileSys", flIniParam);
            if (intPassChar == 0)
            {
                intPassChar = 10;
            }

            bootEntry = CommonFunc.strGetINI(section, "BootEntry", flIniParam);
            // With no stored entry, the default "0000" goes through EncryptData and DecryptData,
            // so bootPass becomes "0000", the value FormPass warns about.
            if (bootEntry == "")
            {
                bootEntry = EncryptData("0000");
            }
            bootPass = DecryptData(bootEntry);
        }

        public void WriteAdminParam()
        {
            string section = "IdAdmin";
            string bootEntry = null;

            CommonFunc.WriteINI(section, "FormTop", fTop.ToString(), flIniParam);
            CommonFunc.WriteINI(section, "FormLeft", fLeft.ToString(), flIniParam);
            CommonFunc.WriteINI(section, "PassChar", intPassChar.ToString(), flIniParam);
            CommonFunc.WriteINI(section, "FileSys", shCrypt.ToString(), flIniParam);
            bootEntry = EncryptData(bootPass);
            CommonFunc.WriteINI(section, "BootEntry", bootEntry, flIniParam);
        }

        public string EncryptData(string strRawData)
        {
            // Strings are encrypted as UTF-16 bytes. TripleDESCryptoServiceProvider uses CBC with
            // PKCS7 padding by default, and the result is Base64 text.
            byte[] rawBytes = Encoding.Unicode.GetBytes(strRawData);
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            // Key and IV come from fixed strings, so every install derives the same 24-byte key
            // and 8-byte IV.
            des.Key = GenerateKey(cCryptKey, des.Key.Length, "key");
            des.IV = GenerateKey(cCryptIV, des.IV.Length, "iv");
            ICryptoTransform transform = des.CreateEncryptor();
            byte[] encBytes = transform.TransformFinalBlock(rawBytes, 0, rawBytes.Length);
            transform.Dispose();
            des.Dispose();
            return Convert.ToBase64String(encBytes);
        }

        public string DecryptData(string strEncData)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            des.Key = GenerateKey(cCryptKey, des.Key.Length, "key");
            des.IV = GenerateKey(cCryptIV, des.IV.Length, "iv");
            ICryptoTransform transform = des.CreateDecryptor();
            // Text that is not valid Base64 throws FormatException; text made with a different key
            // or IV fails when the padding is checked.
            byte[] encBytes = Convert.FromBase64String(strEncData);
            byte[] rawBytes = transform.TransformFinalBlock(encBytes, 0, encBytes.Length);
            transform.Dispose();
            des.Dispose();
            return Encoding.Unicode.GetString(rawBytes);
        }

        /// <summary>
        /// Repeats keyString cyclically to fill len bytes. Each key byte is the character plus its
        /// index and each IV byte is the character minus its index, truncated to 8 bits by the byte
        /// cast.
        /// </summary>
        private static byte[] GenerateKey(string keyString, int len, string kind)
        {
            byte[] key = new byte[len];
            if (kind == "key")
            {
                for (int i = 0; i < len; i++)
                {
                    key[i] = (byte)(keyString[i % keyString.Length] + i);
                }
            }
            else
            {
                for (int i = 0; i < len; i++)
                {
                    key[i] = (byte)(keyString[i % keyString.Length] - i);
                }
            }
            return key;
        }

        //改行を$に置き換え
        private string ConvCrToDoller(string strOrg)
        {
            string result = "";
            string oneChar = "";
            int length = strOrg.Length;

            // CR LF and a lone LF both become "$" and any CR is dropped, so "a\r\nb" becomes
            // "a$b".
            for (int i = 0; i < length; i++)
            {
                oneChar = strOrg.Substring(i, 1);
                if (oneChar == "\n")
                {
                    oneChar = "$";
                }
                if (oneChar != "\r")
                {
                    result = result + oneChar;
                }
            }
            return result;
        }

        //$を改行に戻す
        private string ReturnDollerToCr(string strOrg)
        {
            string result = "";
            string oneChar = "";
            int length = strOrg.Length;

            for (int i = 0; i < length; i++)
            {
                oneChar = strOrg.Substring(i, 1);
                // Every "$" becomes LF, including any "$" the user typed, so "a$b" comes back as
                // "a\nb" without the CR.
                if (oneChar == "$")
                {
                    oneChar = "\n";
                }
                result = result + oneChar;
            }
            return result;
        }

        private string RegIdAdminFile()
        {
            string exePath = Application.ExecutablePath;
            string exeName = Path.GetFileNameWithoutExtension(exePath);
            string exeDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // The cfg name follows the executable name in lower case, so "IdAdmin.exe" reads and
            // writes "idadmin.cfg".
            return exeDir + "\\" + exeName.ToLower() + ".cfg";
        }

        private string CryptIdAdminFile()
        {
            // 平文を置く一時ファイルは決まった名前にせず、本人だけが読める新しい一時ファイルにします
            return Path.GetTempFileName();
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
