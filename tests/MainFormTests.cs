using System;
using System.Reflection;
using System.Windows.Forms;
using FreeQuizMaker;
using FreeQuizMaker.CustomControls;
using FreeQuizMaker.Objects;
using FreeQuizMaker.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuizMaker.Tests
{
    public class MainFormTests
    {
        static T Find<T>(Form frmForm, string strName) where T : Control
        {
            return (T)frmForm.Controls.Find(strName, true)[0];
        }

        static void ClickBubble(Form frmForm, int intAnswer)
        {
            CustomCheckBox chkAnswer = Find<CustomCheckBox>(frmForm, "chkAnswer" + intAnswer);
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chkAnswer, new object[] { EventArgs.Empty });
        }

        static MainForm NewQuestion(string strType, int intAnswers)
        {
            MainForm frmMain = new MainForm();
            frmMain.Show();
            Find<Button>(frmMain, "btnAddQuestion").PerformClick();
            Find<ComboBox>(frmMain, "cboType").SelectedItem = strType;
            for (int i = 0; i < intAnswers; i++)
                Find<Button>(frmMain, "btnAddAnswer").PerformClick();
            return frmMain;
        }

        [Fact]
        public void EditorEditsTheSelectedQuestion()
        {
            MainForm frmMain = NewQuestion("Radio", 3);
            Assert.Same(frmMain, Globals.frmMain);
            Find<TextBox>(frmMain, "txtQuizName").Text = "Capitals";
            Find<TextBox>(frmMain, "txtQuestion").Text = "Capital of France?";
            Find<TextBox>(frmMain, "txtAnswer1").Text = "Paris";
            Find<TextBox>(frmMain, "txtHint").Text = "Seine";
            ClickBubble(frmMain, 1);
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

            lstQuestions.SelectedIndex = 0;
            Assert.True(Find<CustomCheckBox>(frmMain, "chkAnswer1").Selected);
            Find<Button>(frmMain, "btnRemoveQuestion").PerformClick();
            Assert.Single(objQuiz.Questions);
            Assert.False(Find<CustomGroupBox>(frmMain, "grpQuestion").Enabled);
        }

        [Fact]
        public void RadioSelectionKeepsOneCorrectAnswer()
        {
            MainForm frmMain = NewQuestion("Radio", 3);
            ClickBubble(frmMain, 1);
            ClickBubble(frmMain, 0);
            Assert.Equal(new[] { 1 }, frmMain.CurrentQuiz.Questions[0].CorrectAnswers);
            Assert.False(Find<CustomCheckBox>(frmMain, "chkAnswer1").Selected);
            Assert.True(Find<CustomCheckBox>(frmMain, "chkAnswer0").CircleAnswer);

            frmMain = NewQuestion("Checkbox", 3);
            ClickBubble(frmMain, 0);
            ClickBubble(frmMain, 2);
            Assert.Equal(new[] { 1, 3 }, frmMain.CurrentQuiz.Questions[0].CorrectAnswers);
        }

        [Fact]
        public void RemovingAnAnswerRenumbersCorrectAnswers()
        {
            MainForm frmMain = NewQuestion("Checkbox", 3);
            Find<TextBox>(frmMain, "txtAnswer2").Text = "C";
            ClickBubble(frmMain, 0);
            ClickBubble(frmMain, 2);
            ClickBubble(frmMain, 1);
            ClickBubble(frmMain, 1);
            Find<Button>(frmMain, "btnRemoveAnswer").PerformClick();

            QuizQuestion objQuestion = frmMain.CurrentQuiz.Questions[0];
            Assert.Equal(new[] { "", "C" }, objQuestion.Answers);
            Assert.Equal(new[] { 1, 2 }, objQuestion.CorrectAnswers);
            Assert.True(Find<CustomCheckBox>(frmMain, "chkAnswer1").Selected);
            Assert.Equal("C", Find<TextBox>(frmMain, "txtAnswer1").Text);
        }
    }
}
