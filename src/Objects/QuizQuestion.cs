/*
 * Models one question: its text, type, answer options, correct answer numbers and optional
 * question and hint images. Images are kept as base64 strings, which the public string properties
 * expose, and are decoded into Image objects whenever a non-empty string is set. SetImage and
 * SetHintImage go the other way, encoding an Image in its own raw format.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;


namespace FreeQuizMaker.Objects
{
    public class QuizQuestion
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string, so IDs stay distinct unless assigned; Quiz
        /// matches questions on this value.
        /// </summary>
        string strID = System.Guid.NewGuid().ToString();
        string strQuestion="";
        /// <summary>
        /// Published pages treat "Radio" and "Checkbox" specially, matched case-sensitively; any
        /// other value becomes a free-text answer.
        /// </summary>
        string strQuestionType = "Radio";
        string strImage = "";
        Image imgQuestion;
        bool blnHintImage = true;
        string strHintImage = "";
        Image imgHint;
        string strHint = "";
        string strAnswerText = "";
        List<string> arrAnswers = new List<string>();
        /// <summary>
        /// Holds 1-based answer positions: with answers A, B, C and B correct, this list holds 2.
        /// </summary>
        List<int> arrCorrectAnswers = new List<int>();
        int intSelectedAnswer = 0;
        bool blnFlagged = false;

        public string ID { get { return strID; } set { strID = value; } }

      
        public string QuestionText { get { return strQuestion; } set { strQuestion = value; } }

        public string QuestionType { get { return strQuestionType; } set { strQuestionType = value; } }
        public string ImageString
        {
            get
            {
                return strImage;
            }
            set
            {
                strImage = value;
                // An empty string leaves the previously decoded image in place; a non-empty one
                // must be valid base64 image data, or decoding throws.
                if (strImage != "") imgQuestion = StringToImage(strImage);
            }
        }

        public bool UseHintImage { get { return blnHintImage; } set { blnHintImage = value; } }
        public string HintImageString
        {
            get
            {
                return strHintImage;
            }
            set
            {
                strHintImage = value;
                if (strHintImage != "") imgHint = StringToImage(strHintImage);
            }
        }

        public string Hint { get { return strHint; } set { strHint = value; } }

        public string AnswerText { get { return strAnswerText; } set { strAnswerText = value; } }
        public List<string> Answers { get { return arrAnswers; } set { arrAnswers = value; } }
        public List<int> CorrectAnswers { get { return arrCorrectAnswers; } set { arrCorrectAnswers = value; } }

        public int SelectedAnswer { get { return intSelectedAnswer; } set { intSelectedAnswer = value; } }
        public bool Flagged { get { return blnFlagged; } set { blnFlagged = value; } }


        public QuizQuestion()
        {

        }


        public QuizQuestion(string Question, List<string> Answers, int CorrectAnswer)
        {
            strQuestion = Question;
            arrAnswers = Answers;
            arrCorrectAnswers = new List<int>();
            // The single correct answer is stored exactly as given, so callers pass its 1-based
            // position.
            arrCorrectAnswers.Add(CorrectAnswer);
        }

        public System.Drawing.Image GetImage()
        {
            // Decodes a new Image from the string on each call.
            if (strImage != "")
                return StringToImage(strImage);
            else
                return null;
        }

        public void SetImage(Image NewImage)
        {
            imgQuestion = NewImage;
            strImage = ImageToString(NewImage);
              
        }

        public System.Drawing.Image GetHintImage()
        {
            if (strHintImage != "")
                return StringToImage(strHintImage);
            else
                return null;
        }

        public void SetHintImage(Image NewImage)
        {
            imgHint = NewImage;
            strHintImage = ImageToString(NewImage);

        }


        public string ImageToString(Image CurrentImage)
        {

            MemoryStream ms = new MemoryStream();
            // RawFormat keeps the format the image was loaded with, so a JPEG is stored as JPEG
            // bytes.
            CurrentImage.Save(ms, CurrentImage.RawFormat);
            return Convert.ToBase64String(ms.ToArray());
        }


        /// <summary>
        /// Returns only the question image string, not the hint image; the HTML publisher embeds
        /// it.
        /// </summary>
        public string Base64String()
        {
            return strImage;
        }

        public System.Drawing.Image StringToImage(string imageString)
        {
            byte[] arr = Convert.FromBase64String(imageString);
            return Image.FromStream(new MemoryStream(arr));
        }



    }
}
