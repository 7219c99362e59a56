/*
 * Holds a quiz title and its ordered question list, with lookup and removal matched on each
 * question's ID string. The first match wins, and a miss returns null or leaves the list
 * unchanged.
 */
using System.Collections.Generic;

namespace FreeQuizMaker.Objects
{
    public class Quiz
    {

        string strQuizName = "Sample Quiz";
        List<QuizQuestion> arrQuestions = new List<QuizQuestion>();

        public string QuizName { get { return strQuizName; } set { strQuizName = value; } }

        public List<QuizQuestion> Questions { get { return arrQuestions; } set { arrQuestions = value; } }

        public Quiz()
        {
        }

        public QuizQuestion GetQuestionByID(string ID)
        {
            foreach (QuizQuestion objQ in arrQuestions)
            {
                if (objQ.ID == ID)
                    return objQ;
            }

            return null;
        }

        public void RemoveQuestionByID(string ID)
        {
            foreach (QuizQuestion objQ in arrQuestions)
            {
                if (objQ.ID == ID)
                {
                    arrQuestions.Remove(objQ);
                    // The break is required, because removing from the list inside its own foreach
                    // would make the next enumeration step throw.
                    break;
                }
            }
        }
    }
}
