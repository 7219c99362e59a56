/*
 * Edits a quiz in a window: the left list holds the quiz's question IDs and the right group edits
 * the selected question, writing each change straight into the Quiz held in objQuiz. ShowQuiz,
 * ShowQuestions, ShowQuestion and ShowAnswers push the model into the controls from the top down.
 * ShowQuestions and ShowQuestion set blnLoading while they load, so the change events they raise
 * don't write half-loaded values back. The editor handlers go the other way and copy control
 * values into objQuestion, the question the list selects. The File menu opens and saves the quiz
 * as serialized text or publishes it as an HTML page, and the Tools menu registers or removes the
 * .quiz file association.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using FreeQuizMaker.CustomControls;
using FreeQuizMaker.Objects;
using FreeQuizMaker.Utilities;

namespace FreeQuizMaker
{
    /// <summary>
    /// The quiz editor: the questions on the left, the selected question on the right. The list
    /// holds the question IDs; its Format event shows each as its number and text.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The quiz being edited. Handlers write into it directly, so SaveQuiz only has to
        /// serialize it.
        /// </summary>
        Quiz objQuiz;
        /// <summary>
        /// Path the quiz was last opened from or saved to. When it is "", Save falls through to
        /// Save As.
        /// </summary>
        string strQuizFile = "";
        /// <summary>
        /// Question shown in the editor. It is null when the list has no selection, and
        /// ShowQuestion treats null as no question.
        /// </summary>
        QuizQuestion objQuestion;
        /// <summary>
        /// True while code fills the controls. The list and editor handlers return early then, so
        /// loading one field doesn't copy the other fields' old values into the newly selected
        /// question.
        /// </summary>
        bool blnLoading = false;
        /// <summary>
        /// The answer bubbles in row order. ShowAnswers rebuilds them and ShowBubbles restyles them
        /// from objQuestion.
        /// </summary>
        List<CustomCheckBox> arrBubbles = new List<CustomCheckBox>();

        TextBox txtQuizName = new TextBox();
        ListBox lstQuestions = new ListBox();
        Button btnAddQuestion = new Button();
        Button btnRemoveQuestion = new Button();
        CustomGroupBox grpQuestion = new CustomGroupBox();
        CustomPanel pnlQuestion = new CustomPanel();
        TextBox txtQuestion = new TextBox();
        ComboBox cboType = new ComboBox();
        Button btnAddAnswer = new Button();
        Button btnRemoveAnswer = new Button();
        Panel pnlAnswers = new Panel();
        Button btnImage = new Button();
        Button btnClearImage = new Button();
        PictureBox picImage = new PictureBox();
        TextBox txtHint = new TextBox();
        Button btnHintImage = new Button();
        Button btnClearHintImage = new Button();
        CheckBox chkUseHintImage = new CheckBox();
        PictureBox picHintImage = new PictureBox();
        TextBox txtAnswerText = new TextBox();
        CheckBox chkFlagged = new CheckBox();

        public Quiz CurrentQuiz { get { return objQuiz; } }

        public MainForm()
        {
            // Makes this form reachable by other code through Globals.frmMain.
            Globals.frmMain = this;
            InitializeComponent();
            // Starts on an empty quiz, so objQuiz is set even when the start-up file below turns
            // out not to be a quiz.
            ShowQuiz(new Quiz());
            // A start-up path in Globals.QuizFile is opened over the empty quiz. A file that isn't
            // a quiz leaves the empty one on screen.
            if (Globals.QuizFile != "")
                TryOpenQuiz(Globals.QuizFile);
        }

        /// <summary>
        /// Builds the layout by docking. WinForms docks the frontmost control last, so the order of
        /// the BringToFront calls puts the menu on top, the name row under it and the question list
        /// on the left, while the editor group fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            Text = "Quiz Maker";
            Size = new Size(900, 700);

            MenuStrip mnuMain = new MenuStrip();
            ToolStripMenuItem mnuFile = new ToolStripMenuItem("&File");
            mnuFile.DropDownItems.Add("&New", null, mnuNew_Click);
            mnuFile.DropDownItems.Add("&Open...", null, mnuOpen_Click);
            mnuFile.DropDownItems.Add("&Save", null, mnuSave_Click);
            mnuFile.DropDownItems.Add("Save &As...", null, mnuSaveAs_Click);
            mnuFile.DropDownItems.Add("&Publish HTML...", null, mnuPublish_Click);
            mnuFile.DropDownItems.Add("E&xit", null, mnuExit_Click);
            mnuMain.Items.Add(mnuFile);
            ToolStripMenuItem mnuTools = new ToolStripMenuItem("&Tools");
            mnuTools.DropDownItems.Add("&Associate .quiz files", null, mnuAssociate_Click);
            mnuTools.DropDownItems.Add("&Remove association", null, mnuRemoveAssociation_Click);
            mnuMain.Items.Add(mnuTools);
            MainMenuStrip = mnuMain;
            Controls.Add(mnuMain);

            AddRow(this, "Quiz name:", 28, Named(txtQuizName, "txtQuizName", ""));

            Panel pnlQuestions = new Panel();
            pnlQuestions.Dock = DockStyle.Left;
            pnlQuestions.Width = 320;
            pnlQuestions.Padding = new Padding(4);
            lstQuestions.FormattingEnabled = true;
            lstQuestions.Format += lstQuestions_Format;
            lstQuestions.SelectedIndexChanged += lstQuestions_SelectedIndexChanged;
            AddRow(pnlQuestions, "", 30, Named(btnAddQuestion, "btnAddQuestion", "Add question"), Named(btnRemoveQuestion, "btnRemoveQuestion", "Remove question"), new Label());
            pnlQuestions.Controls.Add(Named(lstQuestions, "lstQuestions", ""));
            lstQuestions.Dock = DockStyle.Fill;
            lstQuestions.BringToFront();
            Controls.Add(pnlQuestions);
            pnlQuestions.BringToFront();

            grpQuestion.Name = "grpQuestion";
            grpQuestion.Dock = DockStyle.Fill;
            grpQuestion.Padding = new Padding(6, 26, 6, 6);
            pnlQuestion.Dock = DockStyle.Fill;
            pnlQuestion.BackColor = Color.Transparent;
            grpQuestion.Controls.Add(pnlQuestion);
            Controls.Add(grpQuestion);
            grpQuestion.BringToFront();

            txtQuestion.Multiline = true;
            txtQuestion.ScrollBars = ScrollBars.Vertical;
            AddRow(pnlQuestion, "Question:", 60, Named(txtQuestion, "txtQuestion", ""));
            cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboType.Items.AddRange(new object[] { "Radio", "Checkbox", "Text" });
            AddRow(pnlQuestion, "Type:", 28, Named(cboType, "cboType", ""));
            AddRow(pnlQuestion, "Answers:", 30, Named(btnAddAnswer, "btnAddAnswer", "Add answer"), Named(btnRemoveAnswer, "btnRemoveAnswer", "Remove answer"), new Label());
            pnlAnswers.AutoScroll = true;
            AddRow(pnlQuestion, "", 136, Named(pnlAnswers, "pnlAnswers", ""));
            AddRow(pnlQuestion, "Picture:", 90, Named(btnImage, "btnImage", "Picture..."), Named(btnClearImage, "btnClearImage", "Clear"), Named(picImage, "picImage", ""));
            txtHint.Multiline = true;
            AddRow(pnlQuestion, "Hint:", 40, Named(txtHint, "txtHint", ""));
            AddRow(pnlQuestion, "Hint picture:", 90, Named(btnHintImage, "btnHintImage", "Picture..."), Named(btnClearHintImage, "btnClearHintImage", "Clear"), Named(chkUseHintImage, "chkUseHintImage", "Use hint picture"), Named(picHintImage, "picHintImage", ""));
            AddRow(pnlQuestion, "Answer text:", 28, Named(txtAnswerText, "txtAnswerText", ""));
            AddRow(pnlQuestion, "", 28, Named(chkFlagged, "chkFlagged", "Flagged"));
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            picHintImage.SizeMode = PictureBoxSizeMode.Zoom;

            txtQuizName.TextChanged += txtQuizName_TextChanged;
            btnAddQuestion.Click += btnAddQuestion_Click;
            btnRemoveQuestion.Click += btnRemoveQuestion_Click;
            btnAddAnswer.Click += btnAddAnswer_Click;
            btnRemoveAnswer.Click += btnRemoveAnswer_Click;
            btnImage.Click += btnImage_Click;
            btnHintImage.Click += btnImage_Click;
            btnClearImage.Click += btnClearImage_Click;
            btnClearHintImage.Click += btnClearImage_Click;
            txtQuestion.TextChanged += Editor_Changed;
            cboType.SelectedIndexChanged += Editor_Changed;
            txtHint.TextChanged += Editor_Changed;
            chkUseHintImage.CheckedChanged += Editor_Changed;
            txtAnswerText.TextChanged += Editor_Changed;
            chkFlagged.CheckedChanged += Editor_Changed;
        }

        /// <summary>
        /// Returns the control so it can be passed inline to AddRow. The Name lets the control be
        /// found with Controls.Find.
        /// </summary>
        private static Control Named(Control ctlControl, string strName, string strText)
        {
            ctlControl.Name = strName;
            ctlControl.Text = strText;
            return ctlControl;
        }

        /// <summary>
        /// Lays a labelled row under the rows before it: the controls run left to right and the
        /// last one fills what is left.
        /// </summary>
        private static void AddRow(Control ctlParent, string strLabel, int intHeight, params Control[] arrControls)
        {
            Panel pnlRow = new Panel();
            // Each new row is docked to the top and brought to the front, so it docks after the
            // earlier rows and sits below them.
            pnlRow.Dock = DockStyle.Top;
            pnlRow.Height = intHeight;
            pnlRow.Padding = new Padding(2);
            Label lblRow = new Label();
            lblRow.Text = strLabel;
            // Fixed label width, so the controls of every row start at the same x.
            lblRow.Width = 90;
            lblRow.Dock = DockStyle.Left;
            pnlRow.Controls.Add(lblRow);
            foreach (Control ctlControl in arrControls)
            {
                // Only the last control fills the row. Passing an empty Label last, as the button
                // rows do, keeps the buttons at their own width.
                ctlControl.Dock = ctlControl == arrControls[arrControls.Length - 1] ? DockStyle.Fill : DockStyle.Left;
                // Left-docked controls keep at least 110 pixels; a 75-pixel default button becomes
                // 110 wide.
                ctlControl.Width = Math.Max(ctlControl.Width, 110);
                pnlRow.Controls.Add(ctlControl);
                // Bringing each control forward in turn docks them left to right after the label.
                // The label was added first, so it docks first.
                ctlControl.BringToFront();
            }
            ctlParent.Controls.Add(pnlRow);
            pnlRow.BringToFront();
        }

        public void ShowQuiz(Quiz NewQuiz)
        {
            objQuiz = NewQuiz;
            // txtQuizName_TextChanged has no loading guard, so this assignment writes the same
            // name back into the new quiz.
            txtQuizName.Text = objQuiz.QuizName;
            // Selects the first question, or nothing when the quiz has none.
            ShowQuestions(objQuiz.Questions.Count > 0 ? 0 : -1);
        }

        /// <summary>
        /// Throws InvalidOperationException when the file is not a quiz; the quiz on screen stays.
        /// </summary>
        public void OpenQuiz(string strPath)
        {
            // Deserializes before any field changes, so a failure leaves objQuiz and strQuizFile
            // as they were.
            Quiz objOpened = (Quiz)SerializationHelper.DeserializeObject(File.ReadAllText(strPath), typeof(Quiz));
            strQuizFile = strPath;
            ShowQuiz(objOpened);
        }

        /// <summary>
        /// Catches only InvalidOperationException and reports it in a message box. Other
        /// exceptions, such as File.ReadAllText's FileNotFoundException, still propagate.
        /// </summary>
        private void TryOpenQuiz(string strPath)
        {
            try
            {
                OpenQuiz(strPath);
            }
            catch (InvalidOperationException ex)
            {
                MessageBox.Show(this, strPath + " is not a quiz file.\n" + ex.Message, Text);
            }
        }

        /// <summary>
        /// Written as UTF-16, which the XML declaration of SerializeObject names.
        /// </summary>
        public void SaveQuiz(string strPath)
        {
            File.WriteAllText(strPath, SerializationHelper.SerializeObject(objQuiz), Encoding.Unicode);
            // The path is remembered only after the write succeeds, so a failed Save As keeps the
            // old path.
            strQuizFile = strPath;
        }

        public void PublishQuiz(string strPath)
        {
            // Written in WriteAllText's default encoding, UTF-8 without a BOM. The path isn't
            // remembered, so Save still targets the .quiz file.
            File.WriteAllText(strPath, PublishQuizHelper.GetHTML(objQuiz));
        }

        private void mnuNew_Click(object sender, EventArgs e)
        {
            // Cleared first, so the next Save asks for a path instead of overwriting the previous
            // file.
            strQuizFile = "";
            ShowQuiz(new Quiz());
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Quiz files|*.quiz|All files|*.*";
            if (dlgOpen.ShowDialog() == DialogResult.OK)
                TryOpenQuiz(dlgOpen.FileName);
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            if (strQuizFile == "")
                mnuSaveAs_Click(sender, e);
            else
                SaveQuiz(strQuizFile);
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            string strPath = AskSavePath("Quiz files|*.quiz", "quiz");
            if (strPath != "")
                SaveQuiz(strPath);
        }

        private void mnuPublish_Click(object sender, EventArgs e)
        {
            string strPath = AskSavePath("HTML pages|*.html", "html");
            if (strPath != "")
                PublishQuiz(strPath);
        }

        /// <summary>
        /// "" when the dialog is cancelled.
        /// </summary>
        private static string AskSavePath(string strFilter, string strExtension)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = strFilter;
            // DefaultExt adds the extension when the typed name has none; "capitals" becomes
            // "capitals.quiz".
            dlgSave.DefaultExt = strExtension;
            return dlgSave.ShowDialog() == DialogResult.OK ? dlgSave.FileName : "";
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void AssociateQuizFiles()
        {
            // Registers .quiz under the key name QuizMaker.Quiz, with an open command that runs
            // this executable.
            Globals.SetAssociation(".quiz", "QuizMaker.Quiz", Application.ExecutablePath, "Quiz file");
        }

        /// <summary>
        /// Throws ArgumentException when .quiz files have no association.
        /// </summary>
        public void RemoveQuizFileAssociation()
        {
            Globals.RemoveAssociation(".quiz", "QuizMaker.Quiz", Application.ExecutablePath, "Quiz file");
        }

        private void mnuAssociate_Click(object sender, EventArgs e)
        {
            ChangeAssociation(AssociateQuizFiles, ".quiz files now open with " + Application.ExecutablePath);
        }

        private void mnuRemoveAssociation_Click(object sender, EventArgs e)
        {
            ChangeAssociation(RemoveQuizFileAssociation, ".quiz files are no longer associated.");
        }

        /// <summary>
        /// Says whether the change worked: without the rights to write the registry it fails with
        /// UnauthorizedAccessException, and with nothing to remove with ArgumentException.
        /// </summary>
        private void ChangeAssociation(Action actChange, string strDone)
        {
            try
            {
                // Runs the given change, then shows strDone only if it returned. Exceptions other
                // than the two caught below propagate.
                actChange();
                MessageBox.Show(this, strDone, Text);
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                MessageBox.Show(this, ex.Message, Text);
            }
        }

        /// <summary>
        /// Rebuilds the list in the quiz's question order with the list events muted, then runs the
        /// selection handler once so the editor shows intSelected; -1 selects none.
        /// </summary>
        private void ShowQuestions(int intSelected)
        {
            blnLoading = true;
            lstQuestions.Items.Clear();
            foreach (QuizQuestion objQ in objQuiz.Questions)
                lstQuestions.Items.Add(objQ.ID);
            // Setting SelectedIndex raises SelectedIndexChanged, which returns early here because
            // blnLoading is set.
            lstQuestions.SelectedIndex = intSelected;
            blnLoading = false;
            lstQuestions_SelectedIndexChanged(lstQuestions, EventArgs.Empty);
        }

        private void ShowQuestion()
        {
            // With no question selected, the disabled editor shows an empty one.
            QuizQuestion objShown = objQuestion ?? new QuizQuestion();
            blnLoading = true;
            // With no question, the whole group is disabled, so none of its handlers can reach a
            // null objQuestion.
            grpQuestion.Enabled = objQuestion != null;
            // SelectedIndex is 0-based, so the second of three questions is titled "Question 2 of
            // 3".
            grpQuestion.Title = objQuestion == null ? "No question selected" : "Question " + (lstQuestions.SelectedIndex + 1) + " of " + objQuiz.Questions.Count;
            txtQuestion.Text = objShown.QuestionText;
            cboType.SelectedItem = objShown.QuestionType;
            txtHint.Text = objShown.Hint;
            chkUseHintImage.Checked = objShown.UseHintImage;
            txtAnswerText.Text = objShown.AnswerText;
            chkFlagged.Checked = objShown.Flagged;
            picImage.Image = objShown.GetImage();
            picHintImage.Image = objShown.GetHintImage();
            ShowAnswers(objShown);
            blnLoading = false;
        }

        /// <summary>
        /// One row an answer: the lettered bubble and the answer's text box.
        /// </summary>
        private void ShowAnswers(QuizQuestion objShown)
        {
            // Old rows go before new ones are made, so names such as chkAnswer0 stay unique for
            // Controls.Find.
            pnlAnswers.Controls.Clear();
            arrBubbles.Clear();
            for (int i = 0; i < objShown.Answers.Count; i++)
            {
                CustomCheckBox chkAnswer = new CustomCheckBox();
                chkAnswer.Name = "chkAnswer" + i;
                // Order is the 0-based answer position; CorrectAnswers stores Order + 1.
                chkAnswer.Order = i;
                chkAnswer.Width = 50;
                chkAnswer.Dock = DockStyle.Left;
                chkAnswer.Click += chkAnswer_Click;
                // A quick second click arrives as a double click.
                chkAnswer.DoubleClick += chkAnswer_Click;
                TextBox txtAnswer = new TextBox();
                txtAnswer.Name = "txtAnswer" + i;
                // Text is set before TextChanged is subscribed, so building the row doesn't write
                // back into Answers.
                txtAnswer.Text = objShown.Answers[i];
                // The answer's index, read back by the text box handlers.
                txtAnswer.Tag = i;
                txtAnswer.Dock = DockStyle.Fill;
                txtAnswer.TextChanged += txtAnswer_TextChanged;
                txtAnswer.Enter += txtAnswer_Enter;
                Panel pnlRow = new Panel();
                // Rows are placed by hand 32 pixels apart. AutoScrollPosition.Y is negative when
                // scrolled, so with the panel scrolled 20 pixels the row for i = 1 goes at 32 - 20
                // = 12.
                pnlRow.SetBounds(0, i * 32 + pnlAnswers.AutoScrollPosition.Y, pnlAnswers.ClientSize.Width, 30);
                pnlRow.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                pnlRow.Controls.Add(txtAnswer);
                // The bubble is added after the text box, so it docks first and takes the left 50
                // pixels before the text box fills the rest.
                pnlRow.Controls.Add(chkAnswer);
                pnlAnswers.Controls.Add(pnlRow);
                arrBubbles.Add(chkAnswer);
            }
            ShowBubbles();
        }

        /// <summary>
        /// Restyles every bubble from objQuestion: its kind from the question type, its mark from
        /// CorrectAnswers and its circle from SelectedAnswer.
        /// </summary>
        private void ShowBubbles()
        {
            foreach (CustomCheckBox chkAnswer in arrBubbles)
            {
                chkAnswer.CheckType = objQuestion.QuestionType;
                // Bubble 0 is marked when CorrectAnswers holds 1.
                chkAnswer.Selected = objQuestion.CorrectAnswers.Contains(chkAnswer.Order + 1);
                chkAnswer.CircleAnswer = chkAnswer.Order == objQuestion.SelectedAnswer;
            }
        }

        private void lstQuestions_Format(object sender, ListControlConvertEventArgs e)
        {
            // The number comes from the ID's place in the list and the text from the question with
            // that ID, so item 2 with text "Paris?" shows as "3. Paris?".
            e.Value = (lstQuestions.Items.IndexOf(e.ListItem) + 1) + ". " + objQuiz.GetQuestionByID((string)e.ListItem).QuestionText;
        }

        private void lstQuestions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blnLoading) return;
            // With nothing selected, SelectedItem is null and the editor ends up showing no
            // question.
            objQuestion = objQuiz.GetQuestionByID((string)lstQuestions.SelectedItem);
            ShowQuestion();
        }

        private void txtQuizName_TextChanged(object sender, EventArgs e)
        {
            objQuiz.QuizName = txtQuizName.Text;
        }

        private void btnAddQuestion_Click(object sender, EventArgs e)
        {
            objQuiz.Questions.Add(new QuizQuestion());
            ShowQuestions(objQuiz.Questions.Count - 1);
        }

        private void btnRemoveQuestion_Click(object sender, EventArgs e)
        {
            objQuiz.RemoveQuestionByID((string)lstQuestions.SelectedItem);
            ShowQuestions(-1);
        }

        /// <summary>
        /// Any one field's change copies every editor field into the question.
        /// </summary>
        private void Editor_Changed(object sender, EventArgs e)
        {
            if (blnLoading) return;
            objQuestion.QuestionText = txtQuestion.Text;
            // With no type chosen, the question keeps the type it has.
            if (cboType.SelectedIndex >= 0) objQuestion.QuestionType = (string)cboType.SelectedItem;
            objQuestion.Hint = txtHint.Text;
            objQuestion.UseHintImage = chkUseHintImage.Checked;
            objQuestion.AnswerText = txtAnswerText.Text;
            objQuestion.Flagged = chkFlagged.Checked;
            // The guard keeps any selection event raised by replacing the item from reloading the
            // editor under the user's typing.
            blnLoading = true;
            // Setting the item again makes the list show the new text.
            lstQuestions.Items[lstQuestions.SelectedIndex] = objQuestion.ID;
            blnLoading = false;
            // Refreshes the bubbles, so a type change shows at once.
            ShowBubbles();
        }

        private void btnAddAnswer_Click(object sender, EventArgs e)
        {
            // A new answer starts empty; the rows are rebuilt to include it.
            objQuestion.Answers.Add("");
            ShowAnswers(objQuestion);
        }

        /// <summary>
        /// Removes the selected answer. CorrectAnswers holds 1-based positions, so the removed
        /// one goes and the later ones move down by one.
        /// </summary>
        private void btnRemoveAnswer_Click(object sender, EventArgs e)
        {
            int intAnswer = objQuestion.SelectedAnswer;
            // Nothing is removed when the selection is past the end, as with no answers, where 0
            // >= 0.
            if (intAnswer >= objQuestion.Answers.Count) return;
            objQuestion.Answers.RemoveAt(intAnswer);
            // With CorrectAnswers {1, 3} and the second answer (index 1) removed, 2 isn't present
            // and 3 moves down, giving {1, 2}.
            objQuestion.CorrectAnswers.Remove(intAnswer + 1);
            for (int i = 0; i < objQuestion.CorrectAnswers.Count; i++)
            {
                if (objQuestion.CorrectAnswers[i] > intAnswer + 1)
                    objQuestion.CorrectAnswers[i]--;
            }
            // Keeps the selection at the same position or on the new last answer. With no answers
            // left it becomes 0.
            objQuestion.SelectedAnswer = Math.Max(0, Math.Min(intAnswer, objQuestion.Answers.Count - 1));
            ShowAnswers(objQuestion);
        }

        /// <summary>
        /// Toggles the answer's mark. A Radio question keeps one correct answer.
        /// </summary>
        private void chkAnswer_Click(object sender, EventArgs e)
        {
            CustomCheckBox chkAnswer = (CustomCheckBox)sender;
            // A marked bubble is unmarked, even for Radio, which then has no correct answer.
            if (objQuestion.CorrectAnswers.Contains(chkAnswer.Order + 1))
                objQuestion.CorrectAnswers.Remove(chkAnswer.Order + 1);
            else
            {
                // Radio clears first, so with {1} a click on bubble 2 gives {3}.
                if (chkAnswer.CheckType == "Radio") objQuestion.CorrectAnswers.Clear();
                objQuestion.CorrectAnswers.Add(chkAnswer.Order + 1);
            }
            // The clicked bubble also becomes the answer that Remove answer acts on.
            objQuestion.SelectedAnswer = chkAnswer.Order;
            ShowBubbles();
        }

        private void txtAnswer_TextChanged(object sender, EventArgs e)
        {
            TextBox txtAnswer = (TextBox)sender;
            // Needs no loading guard, because ShowAnswers sets the text before subscribing.
            objQuestion.Answers[(int)txtAnswer.Tag] = txtAnswer.Text;
        }

        private void txtAnswer_Enter(object sender, EventArgs e)
        {
            // Entering an answer's box selects that answer, which moves the circle and the target
            // of Remove answer.
            objQuestion.SelectedAnswer = (int)((TextBox)sender).Tag;
            ShowBubbles();
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Pictures|*.png;*.jpg;*.jpeg;*.gif;*.bmp";
            if (dlgOpen.ShowDialog() != DialogResult.OK) return;
            // One handler serves both Picture buttons; the sender picks which image is set.
            if (sender == btnImage)
                objQuestion.SetImage(Image.FromFile(dlgOpen.FileName));
            else
                objQuestion.SetHintImage(Image.FromFile(dlgOpen.FileName));
            // Reloads the editor so the picture boxes show the new image.
            ShowQuestion();
        }

        private void btnClearImage_Click(object sender, EventArgs e)
        {
            // As with the Picture buttons, the sender picks which stored image is emptied.
            if (sender == btnClearImage)
                objQuestion.ImageString = "";
            else
                objQuestion.HintImageString = "";
            ShowQuestion();
        }
    }
}
