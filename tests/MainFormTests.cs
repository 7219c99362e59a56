/*
 * Drives MainForm through its named controls and checks the Quiz model behind it, along with the
 * saved and published files and the registry. Parallel runs are off for the assembly because the
 * tests share Globals state and the .quiz registry keys.
 */
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FreeQuizMaker;
using FreeQuizMaker.CustomControls;
using FreeQuizMaker.Objects;
using FreeQuizMaker.Utilities;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuizMaker.Tests
{
    public class MainFormTests
    {
        /// <summary>
        /// Searches all nested controls and returns the first one with the name. With no match, the
        /// [0] index throws.
        /// </summary>
        static T Find<T>(Form frmForm, string strName) where T : Control
        {
            return (T)frmForm.Controls.Find(strName, true)[0];
        }

        static void ClickBubble(Form frmForm, int intAnswer)
        {
            CustomCheckBox chkAnswer = Find<CustomCheckBox>(frmForm, "chkAnswer" + intAnswer);
            // Invokes Control's protected OnClick through reflection, which raises Click and so
            // runs the form's chkAnswer_Click.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chkAnswer, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Returns a shown form whose quiz has one new question of the given type with intAnswers
        /// empty answers, selected in the editor.
        /// </summary>
        static MainForm NewQuestion(string strType, int intAnswers)
        {
            MainForm frmMain = new MainForm();
            frmMain.Show();
            Find<Button>(frmMain, "btnAddQuestion").PerformClick();
            // The type reaches the question through Editor_Changed.
            Find<ComboBox>(frmMain, "cboType").SelectedItem = strType;
            for (int i = 0; i < intAnswers; i++)
                Find<Button>(frmMain, "btnAddAnswer").PerformClick();
            return frmMain;
        }

        [Fact]
        public void EditorEditsTheSelectedQuestion()
        {
            MainForm frmMain = NewQuestion("Radio", 3);
            // The constructor stores each new form in Globals.frmMain.
            Assert.Same(frmMain, Globals.frmMain);
            Find<TextBox>(frmMain, "txtQuizName").Text = "Capitals";
            Find<TextBox>(frmMain, "txtQuestion").Text = "Capital of France?";
            Find<TextBox>(frmMain, "txtAnswer1").Text = "Paris";
            Find<TextBox>(frmMain, "txtHint").Text = "Seine";
            // Bubble 1 is the second answer, stored as 2 in CorrectAnswers.
            ClickBubble(frmMain, 1);
            // Adding a question moves the editor away, so the asserts below check what stayed in
            // the first question.
            Find<Button>(frmMain, "btnAddQuestion").PerformClick();

            Quiz objQuiz = frmMain.CurrentQuiz;
            QuizQuestion objFirst = objQuiz.Questions[0];
            Assert.Equal("Capitals", objQuiz.QuizName);
            Assert.Equal("Capital of France?", objFirst.QuestionText);
            Assert.Equal(new[] { "", "Paris", "" }, objFirst.Answers);
            Assert.Equal(new[] { 2 }, objFirst.CorrectAnswers);
            Assert.Equal("Seine", objFirst.Hint);
            ListBox lstQuestions = Find<ListBox>(frmMain, "lstQuestions");
            Assert.Equal("1. Capital of France?", lstQuestions.GetItemText(lstQuestions.Items[0]));
            Assert.Equal("Question 2 of 2", Find<CustomGroupBox>(frmMain, "grpQuestion").Title);

            // Selecting the first question again reloads its bubbles from the model.
            lstQuestions.SelectedIndex = 0;
            Assert.True(Find<CustomCheckBox>(frmMain, "chkAnswer1").Selected);
            Find<Button>(frmMain, "btnRemoveQuestion").PerformClick();
            Assert.Single(objQuiz.Questions);
            // Removing leaves no selection, so the editor is disabled.
            Assert.False(Find<CustomGroupBox>(frmMain, "grpQuestion").Enabled);
        }

        [Fact]
        public void RadioSelectionKeepsOneCorrectAnswer()
        {
            MainForm frmMain = NewQuestion("Radio", 3);
            ClickBubble(frmMain, 1);
            // In a Radio question the second click replaces the first: {2}, then {1}.
            ClickBubble(frmMain, 0);
            Assert.Equal(new[] { 1 }, frmMain.CurrentQuiz.Questions[0].CorrectAnswers);
            Assert.False(Find<CustomCheckBox>(frmMain, "chkAnswer1").Selected);
            // The circle follows the last bubble clicked.
            Assert.True(Find<CustomCheckBox>(frmMain, "chkAnswer0").CircleAnswer);

            frmMain = NewQuestion("Checkbox", 3);
            ClickBubble(frmMain, 0);
            ClickBubble(frmMain, 2);
            // A Checkbox question keeps both marks, as 1-based positions.
            Assert.Equal(new[] { 1, 3 }, frmMain.CurrentQuiz.Questions[0].CorrectAnswers);
        }

        [Fact]
        public void RemovingAnAnswerRenumbersCorrectAnswers()
        {
            MainForm frmMain = NewQuestion("Checkbox", 3);
            // "C" is the third answer, and it must end up second after the removal.
            Find<TextBox>(frmMain, "txtAnswer2").Text = "C";
            ClickBubble(frmMain, 0);
            ClickBubble(frmMain, 2);
            ClickBubble(frmMain, 1);
            // The second click unmarks bubble 1 but leaves it selected, so Remove answer drops
            // answer 1 and {1, 3} becomes {1, 2}.
            ClickBubble(frmMain, 1);
            Find<Button>(frmMain, "btnRemoveAnswer").PerformClick();

            QuizQuestion objQuestion = frmMain.CurrentQuiz.Questions[0];
            Assert.Equal(new[] { "", "C" }, objQuestion.Answers);
            Assert.Equal(new[] { 1, 2 }, objQuestion.CorrectAnswers);
            Assert.True(Find<CustomCheckBox>(frmMain, "chkAnswer1").Selected);
            Assert.Equal("C", Find<TextBox>(frmMain, "txtAnswer1").Text);
        }
    
        static string TempFile(string strExtension)
        {
            // A GUID name keeps temp files from colliding.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + strExtension);
        }

        [Fact]
        public void SavedQuizOpensAsSaved()
        {
            MainForm frmMain = NewQuestion("Checkbox", 2);
            Find<TextBox>(frmMain, "txtQuestion").Text = "Even numbers?";
            Find<TextBox>(frmMain, "txtAnswer1").Text = "2";
            Find<TextBox>(frmMain, "txtAnswerText").Text = "two";
            Find<CheckBox>(frmMain, "chkFlagged").Checked = true;
            Find<CheckBox>(frmMain, "chkUseHintImage").Checked = false;
            ClickBubble(frmMain, 1);
            string strPicture = TempFile(".png");
            new Bitmap(8, 8).Save(strPicture, System.Drawing.Imaging.ImageFormat.Png);
            frmMain.CurrentQuiz.Questions[0].SetHintImage(Image.FromFile(strPicture));
            frmMain.CurrentQuiz.Questions[0].SetImage(Image.FromFile(strPicture));
            string strQuiz = TempFile(".quiz");
            frmMain.SaveQuiz(strQuiz);

            MainForm frmOpened = new MainForm();
            frmOpened.Show();
            frmOpened.OpenQuiz(strQuiz);
            // Comparing the serialized text checks the whole round trip in one assert, pictures
            // included.
            Assert.Equal(SerializationHelper.SerializeObject(frmMain.CurrentQuiz), SerializationHelper.SerializeObject(frmOpened.CurrentQuiz));
            // The question ID survives the round trip, so the reopened list still finds its
            // questions.
            Assert.Equal(frmMain.CurrentQuiz.Questions[0].ID, frmOpened.CurrentQuiz.Questions[0].ID);
            Assert.True(Find<CustomCheckBox>(frmOpened, "chkAnswer1").Selected);
            Assert.NotNull(Find<PictureBox>(frmOpened, "picImage").Image);

            // A set Globals.QuizFile makes the constructor open the file. The finally resets it,
            // so later forms start empty.
            Globals.QuizFile = strQuiz;
            try
            {
                frmOpened = new MainForm();
                frmOpened.Show();
            }
            finally
            {
                Globals.QuizFile = "";
            }
            Assert.Equal("Even numbers?", frmOpened.CurrentQuiz.Questions[0].QuestionText);
            Assert.Equal("Question 1 of 1", Find<CustomGroupBox>(frmOpened, "grpQuestion").Title);
        }

        [Fact]
        public void FileThatIsNotAQuizKeepsTheQuizOnScreen()
        {
            MainForm frmMain = NewQuestion("Radio", 1);
            Quiz objQuiz = frmMain.CurrentQuiz;
            string strFile = TempFile(".quiz");
            File.WriteAllText(strFile, "not a quiz");
            // Text that isn't a quiz makes OpenQuiz throw, and the quiz and editor stay as they
            // were.
            Assert.Throws<InvalidOperationException>(() => frmMain.OpenQuiz(strFile));
            Assert.Same(objQuiz, frmMain.CurrentQuiz);
            Assert.Equal("Question 1 of 1", Find<CustomGroupBox>(frmMain, "grpQuestion").Title);
        }

        [Fact]
        public void PublishedPageMarksTheCorrectAnswers()
        {
            MainForm frmMain = NewQuestion("Radio", 3);
            ClickBubble(frmMain, 1);
            Find<Button>(frmMain, "btnAddQuestion").PerformClick();
            Find<ComboBox>(frmMain, "cboType").SelectedItem = "Checkbox";
            Find<Button>(frmMain, "btnAddAnswer").PerformClick();
            Find<Button>(frmMain, "btnAddAnswer").PerformClick();
            Find<Button>(frmMain, "btnAddAnswer").PerformClick();
            ClickBubble(frmMain, 0);
            ClickBubble(frmMain, 2);
            string strPage = TempFile(".html");
            frmMain.PublishQuiz(strPage);

            // Each capture names a 0-based question and answer position; Q0A1 is the first
            // question's second answer.
            MatchCollection arrMarked = Regex.Matches(File.ReadAllText(strPage), "correct=1 id=\"(Q\\d+A\\d+)\"");
            Assert.Equal(new[] { "Q0A1", "Q1A0", "Q1A2" }, arrMarked.Cast<Match>().Select(m => m.Groups[1].Value));
        }
    
        [Fact]
        public void ToolsMenuAssociatesQuizFilesAndRemovesTheAssociation()
        {
            MainForm frmMain = new MainForm();
            try
            {
                frmMain.AssociateQuizFiles();
                // The extension key's default value names the key that holds the open command.
                string strKeyName = (string)Registry.ClassesRoot.OpenSubKey(".quiz").GetValue("");
                // The command quotes both the executable path and %1.
                Assert.Equal("\"" + Application.ExecutablePath + "\" \"%1\"", Registry.ClassesRoot.OpenSubKey(strKeyName + "\\Shell\\open\\command").GetValue(""));

                // The system adds keys of its own, such as open-with lists, under the extension.
                Registry.ClassesRoot.CreateSubKey(".quiz\\OpenWithList").Close();
                // Removal has to delete the whole extension key, including the added subkey.
                frmMain.RemoveQuizFileAssociation();
                Assert.Null(Registry.ClassesRoot.OpenSubKey(".quiz"));
                Assert.Null(Registry.ClassesRoot.OpenSubKey(strKeyName));
                // A second removal finds nothing to remove and throws ArgumentException.
                Assert.Throws<ArgumentException>(() => frmMain.RemoveQuizFileAssociation());
            }
            finally
            {
                // Passing false keeps cleanup from throwing when a key is already gone.
                Registry.ClassesRoot.DeleteSubKeyTree(".quiz", false);
                Registry.ClassesRoot.DeleteSubKeyTree("QuizMaker.Quiz", false);
            }
        }
    }
}
