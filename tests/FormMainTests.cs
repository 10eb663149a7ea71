/*
 * Drives FormMain through its controls, found by name, and calls its private click handlers by
 * reflection. Entries are set up through CAdmin, and the results are checked on the controls or by
 * reading the cfg back. The tests cover registering and overwriting, showing a picked entry, the
 * password display modes, title search, password generation, clipboard copy, clearing, and
 * deleting.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace IdAdmin.Tests
{
    public class FormMainTests : TestFiles
    {
        /// <summary>
        /// Takes title and password pairs. i steps by 2, so the comment uses the array index: the
        /// second pair gets note 2. The day digit of the date is the pair number plus one.
        /// </summary>
        private static void WriteEntries(params string[] strTitlePass)
        {
            using (CAdmin pAdmin = new CAdmin())
            {
                for (int i = 0; i < strTitlePass.Length; i += 2)
                {
                    CIdData data = new CIdData();
                    data.strTitle = strTitlePass[i];
                    data.strIdName = "id-" + strTitlePass[i];
                    data.strPassWord = strTitlePass[i + 1];
                    data.strComment = "note " + i;
                    data.strRegDate = "2020/01/0" + (i / 2 + 1);
                    pAdmin.AddIdData(data);
                }
                pAdmin.WriteIdAdmins();
            }
        }

        private static FormMain ShowMain()
        {
            FormMain form = new FormMain();
            // Show instead of ShowDialog lets the form load and keeps the test running; the using
            // in each test disposes the form.
            form.Show();
            return form;
        }

        [Fact]
        public void RegisterAddsTheEntryAndOverwritesTheSameTitle()
        {
            using (FormMain form = ShowMain())
            {
                ComboBox cbTitle = Find<ComboBox>(form, "cbTitle");
                // rbDisp2 shows the password plainly and enables txtPass, as
                // DisplayModesMaskThePassword checks.
                Find<RadioButton>(form, "rbDisp2").Checked = true;
                cbTitle.Text = "Bank";
                Find<TextBox>(form, "txtId").Text = "taro";
                Find<TextBox>(form, "txtPass").Text = "pw1";
                Find<RichTextBox>(form, "txtComment").Text = "line1\nline2";
                // Registering writes the cfg at once, so ReadBack below already sees the entry.
                Find<Button>(form, "btnRegist").PerformClick();

                Assert.Equal(new object[] { "Bank" }, cbTitle.Items.Cast<object>());
                using (CAdmin pAdmin = ReadBack())
                {
                    Assert.Equal("taro", pAdmin.stIdData[0].strIdName);
                    Assert.Equal("pw1", pAdmin.stIdData[0].strPassWord);
                    Assert.Equal("line1\nline2", pAdmin.stIdData[0].strComment);
                }

                Find<TextBox>(form, "txtId").Text = "jiro";
                // Registering the same title again overwrites that entry: the count stays 1, the
                // new id is stored and the password is kept.
                Find<Button>(form, "btnRegist").PerformClick();
                Assert.Equal("1", Find<Label>(form, "lbCount").Text);
                using (CAdmin pAdmin = ReadBack())
                {
                    Assert.Equal(1, pAdmin.IdDataCount);
                    Assert.Equal("jiro", pAdmin.stIdData[0].strIdName);
                    Assert.Equal("pw1", pAdmin.stIdData[0].strPassWord);
                }
            }
        }

        [Fact]
        public void PickingATitleShowsItsEntryMasked()
        {
            WriteEntries("Bank", "abcdef", "Mail", "xyz");
            using (FormMain form = ShowMain())
            {
                // Index 1 is the second pair written, Mail. In the default display mode its
                // password is masked with one '*' per character, so xyz shows as ***.
                Find<ComboBox>(form, "cbTitle").SelectedIndex = 1;

                Assert.Equal("2020/01/02", Find<TextBox>(form, "txtRegistDate").Text);
                Assert.Equal("id-Mail", Find<TextBox>(form, "txtId").Text);
                Assert.Equal("note 2", Find<RichTextBox>(form, "txtComment").Text);
                Assert.Equal("***", Find<TextBox>(form, "txtPass").Text);
            }
        }

        [Fact]
        public void DisplayModesMaskThePassword()
        {
            WriteEntries("Bank", "abcdef");
            using (FormMain form = ShowMain())
            {
                TextBox txtPass = Find<TextBox>(form, "txtPass");
                Find<ComboBox>(form, "cbTitle").SelectedIndex = 0;
                // By default every character is masked and the box is disabled. rbDisp1 masks
                // every second character starting from the second, so abcdef becomes a*c*e*, and
                // rbDisp2 shows the plain text and enables editing.
                Assert.Equal("******", txtPass.Text);
                Assert.False(txtPass.Enabled);

                Find<RadioButton>(form, "rbDisp1").Checked = true;
                Assert.Equal("a*c*e*", txtPass.Text);
                Assert.False(txtPass.Enabled);

                Find<RadioButton>(form, "rbDisp2").Checked = true;
                Assert.Equal("abcdef", txtPass.Text);
                Assert.True(txtPass.Enabled);
            }
        }

        [Fact]
        public void SearchListsMatchingTitlesOnlyInSearchStyle()
        {
            WriteEntries("Bank", "b", "GitHub Account", "g", "Hub Mail", "h");
            using (FormMain form = ShowMain())
            {
                ComboBox cbTitle = Find<ComboBox>(form, "cbTitle");
                ListBox lstSearch = Find<ListBox>(form, "lstSearch");
                // HUB matches GitHub Account and Hub Mail without regard to case; the matches are
                // listed in stored order and Bank is left out.
                cbTitle.Text = "HUB";
                Assert.True(lstSearch.Visible);
                Assert.Equal(new object[] { "GitHub Account", "Hub Mail" }, lstSearch.Items.Cast<object>());

                // Clicking the second list item hides the list and selects Hub Mail by its
                // position among all titles, which is 2, so that entry's fields are filled.
                lstSearch.SelectedIndex = 1;
                Invoke(form, "lstSearch_Click");
                Assert.False(lstSearch.Visible);
                Assert.Equal(2, cbTitle.SelectedIndex);
                Assert.Equal("id-Hub Mail", Find<TextBox>(form, "txtId").Text);

                // In register style, typing a title no longer opens the search list.
                Invoke(form, "lbStyleReg_Click");
                cbTitle.Text = "Ban";
                Assert.False(lstSearch.Visible);
            }
        }

        [Fact]
        public void GeneratedPasswordHasTheGivenDigitsOfLettersAndNumbers()
        {
            using (FormMain form = ShowMain())
            {
                Find<TextBox>(form, "txtPublicPassCount").Text = "12";
                // The digit count from txtPublicPassCount sets the password length to 12.
                // Generating switches to plain display and stores the count in the private pAdmin
                // field, which is read by reflection.
                Find<Button>(form, "btnCreatePassword").PerformClick();

                Assert.Matches(new Regex("^[0-9A-Za-z]{12}$"), Find<TextBox>(form, "txtPass").Text);
                Assert.True(Find<RadioButton>(form, "rbDisp2").Checked);
                CAdmin pAdmin = (CAdmin)typeof(FormMain).GetField("pAdmin", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(12, pAdmin.intPassChar);
            }
        }

        [Fact]
        public void CopyPutsTheStoredPasswordOnTheClipboard()
        {
            WriteEntries("Bank", "secret-1");
            using (FormMain form = ShowMain())
            {
                Clipboard.SetDataObject("before", true);
                // With no title picked, copying leaves the clipboard unchanged.
                Invoke(form, "lbCapPass_Click");
                Assert.Equal("before", Clipboard.GetText());

                Find<ComboBox>(form, "cbTitle").SelectedIndex = 0;
                // After picking a title, the copy is the stored password even though the box shows
                // it masked.
                Invoke(form, "lbCapPass_Click");
                Assert.Equal("secret-1", Clipboard.GetText());

                Find<Button>(form, "btnCreatePassword").PerformClick();
                // After generating, the copy is the new password in the text box.
                Invoke(form, "lbCapPass_Click");
                Assert.Equal(Find<TextBox>(form, "txtPass").Text, Clipboard.GetText());
            }
        }

        [Fact]
        public void ClearEmptiesTheInputsAndSwitchesToRegisterStyle()
        {
            WriteEntries("Bank", "abc");
            using (FormMain form = ShowMain())
            {
                ComboBox cbTitle = Find<ComboBox>(form, "cbTitle");
                cbTitle.SelectedIndex = 0;
                Find<RadioButton>(form, "rbDisp2").Checked = true;
                Find<TextBox>(form, "txtRegistDate").Text = "1999/09/09";
                // Clearing empties the inputs and the selection, sets the date to today in
                // yyyy/MM/dd form, and switches to register style, so typing Ba opens no search
                // list.
                Find<Button>(form, "btnInit").PerformClick();

                Assert.Equal("", cbTitle.Text);
                Assert.Equal(-1, cbTitle.SelectedIndex);
                Assert.Equal("", Find<TextBox>(form, "txtId").Text);
                Assert.Equal("", Find<TextBox>(form, "txtPass").Text);
                Assert.Equal("", Find<RichTextBox>(form, "txtComment").Text);
                Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), Find<TextBox>(form, "txtRegistDate").Text);
                cbTitle.Text = "Ba";
                Assert.False(Find<ListBox>(form, "lstSearch").Visible);
            }
        }

        [Fact]
        public void DeleteLeavesTheOtherEntriesInOrder()
        {
            WriteEntries("A", "1", "B", "2", "C", "3");
            using (CAdmin pAdmin = ReadBack())
            {
                // Removes B, the middle entry. The test calls InitialCfgFile before saving, and
                // after reading back A and C remain in order with C's password intact.
                pAdmin.DelIdData(1);
                pAdmin.InitialCfgFile();
                pAdmin.WriteIdAdmins();
            }
            using (CAdmin pAdmin = ReadBack())
            {
                Assert.Equal(2, pAdmin.IdDataCount);
                Assert.Equal("A", pAdmin.stIdData[0].strTitle);
                Assert.Equal("C", pAdmin.stIdData[1].strTitle);
                Assert.Equal("3", pAdmin.stIdData[1].strPassWord);
            }
        }
    }
}
