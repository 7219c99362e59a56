/*
 * Renders a quiz as one self-contained HTML page with inline JavaScript that shows one question at
 * a time and scores them at the end. Each question becomes a div numbered from zero in quiz order.
 * Each answer input carries a correct attribute of 1 or 0, taken from the question's 1-based
 * CorrectAnswers, which the script reads when the last Next click builds the summary. Quiz text is
 * HTML-encoded before insertion.
 */
using System;
using System.Net;
using System.Text;
using FreeQuizMaker.Objects;

namespace FreeQuizMaker.Utilities
{
    public static class PublishQuizHelper
    {

        public static string GetHTML(Quiz objQuiz)
        {
            StringBuilder strHTML = new StringBuilder();
            int intQuestions = 0;

            strHTML.AppendLine("<HTML>");
            strHTML.AppendLine("<head><script>");
            strHTML.AppendLine("var intCurrentQuestion = 0;");
            // The script relies on this count matching the number of divQuestion divs emitted
            // below, since navigation and scoring address them by index.
            strHTML.AppendLine("var intTotalQuestions = " + objQuiz.Questions.Count.ToString() + ";");
            strHTML.AppendLine("function SayHi() { alert('Hi'); }");
            // A question scores as correct only when every checked input is marked correct and
            // every correct input is checked. Questions containing a textarea are counted for
            // manual review instead. Example: checkboxes with answers 1 and 3 correct and only 1
            // checked count as incorrect.
            strHTML.AppendLine("function CreateSummary() { var intCorrect = 0, intIncorrect=0, intManual=0; for (var i=0;i < intTotalQuestions;i++) { var objQuestion = document.getElementById('divQuestion' + i); if (objQuestion == null) { alert('Null! ' + i); } ");
            strHTML.Append("var blnCorrect=true; for (var j=0;j<objQuestion.getElementsByTagName('input').length;j++) { var objCurrentAnswer = objQuestion.getElementsByTagName('input')[j]; if (objCurrentAnswer.getAttribute('correct') != \"1\" && objCurrentAnswer.checked) { blnCorrect = false;  } if (objCurrentAnswer.getAttribute('correct') == \"1\" && objCurrentAnswer.checked == false) { blnCorrect = false;  }  }  if (objQuestion.getElementsByTagName('textarea').length > 0) { intManual +=1; } else { if (blnCorrect) { intCorrect +=1; } else { intIncorrect +=1;} }  }");
            strHTML.Append(" document.getElementById('lblCorrect').innerHTML = 'Correct Answers: <strong>' + intCorrect + '</strong>'; ");
            strHTML.Append(" document.getElementById('lblIncorrect').innerHTML = 'Incorrect Answers: <strong>' + intIncorrect + '</strong>'; ");
            strHTML.Append(" document.getElementById('lblManual').innerHTML = 'Answers requiring manual review: <strong>' + intManual + '</strong>'; }");
            // Hides Previous on the first question, relabels Next as Finish on the last, and
            // writes the "Question n of total" heading.
            strHTML.AppendLine("function UpdateTitle() { if (intCurrentQuestion == 0) { document.getElementById('btnPrevious').style.display='none'; } else { document.getElementById('btnPrevious').style.display='block'; } if ((intCurrentQuestion + 1) == intTotalQuestions) { document.getElementById('btnNext').innerHTML = 'Finish'; } else { document.getElementById('btnNext').innerHTML = ' Next'; } document.getElementById('lblTitle').innerHTML = 'Question ' + (intCurrentQuestion + 1) + ' of ' + intTotalQuestions ; }");
            // On the last question, Next builds the summary, hides the question and shows the
            // summary panel instead of advancing.
            strHTML.AppendLine("function NextQuestion() { if ((intCurrentQuestion+1) == intTotalQuestions) { CreateSummary(); document.getElementById('divQuestion' + intCurrentQuestion).style.display = 'none'; document.getElementById('divSummary').style.display = 'block';     } else {    try {document.getElementById('divQuestion' + intCurrentQuestion).style.display = 'none' ; intCurrentQuestion = intCurrentQuestion + 1; document.getElementById('divQuestion' + intCurrentQuestion).style.display = 'block' ; UpdateTitle(); } catch (err) { alert(err.message); } } }");
            strHTML.AppendLine("function PreviousQuestion() { try {document.getElementById('divQuestion' + intCurrentQuestion).style.display = 'none' ; intCurrentQuestion = intCurrentQuestion - 1; document.getElementById('divQuestion' + intCurrentQuestion).style.display = 'block' ; UpdateTitle(); } catch (err) { alert(err.message); } }");
            strHTML.AppendLine("</script></head>");


            strHTML.AppendLine("<body>");
            strHTML.AppendLine("<div style=\"text-align:center;width:90%;height:80%;padding:20px;\">");
            strHTML.AppendLine("<h2 style=\"font-family:Arial; \">" + WebUtility.HtmlEncode(objQuiz.QuizName) + "</h2>");
            strHTML.AppendLine("<div id=\"lblTitle\" style=\"background-color:black;color:white;\">Sample Quiz</div>");
            strHTML.AppendLine("<table style=\"width:100%;\"><tr><td style=\"width:50%;\"><a id=\"btnPrevious\" href=\"#\" onclick=\"javascript: PreviousQuestion()\">Previous</a></td><td style=\"width:50%;text-align:right;\"><a id=\"btnNext\" href='#' onclick=\"javascript: NextQuestion()\">Next</a></td></tr></table>");

            foreach (QuizQuestion objQ in objQuiz.Questions)
            {

                StringBuilder strQuestion = new StringBuilder();

                string strDisplay = "none";
                // i numbers answers within this question from zero; input ids follow
                // Q{question}A{answer}, so the second answer of the third question is Q2A1.
                int i = 0;

                // Only the first question starts visible; the others are revealed by the Next and
                // Previous links.
                if (intQuestions == 0) strDisplay = "block";
                strQuestion.AppendLine("<div id=\"divQuestion" + intQuestions + "\"   style=\"width:100%;height::auto;align:center;background-color:lightyellow;display:"+strDisplay+"\">");
                strQuestion.AppendLine("<div ><span>" + WebUtility.HtmlEncode(objQ.QuestionText) + "</span></div>");

                // Only the question image is embedded; hint text and hint images are not written
                // into the page.
                if (objQ.Base64String() != "")
                {
                    strQuestion.AppendLine("<div style=\"margin:20px;text-align:center;\"><img style=\"height:200px;\" src=\"data:image/jpeg;base64," + WebUtility.HtmlEncode(objQ.Base64String()) + "\" ></img></div>");
                }


                strQuestion.AppendLine("<div id=\"divAnswer" + i + "\" style=\"text-align:left;width:100%;padding:20px;\">");
                if (objQ.QuestionType == "Radio")
                {
                    foreach (string strAnswerText in objQ.Answers)
                    {

                        string strCorrect = "0";
                        // CorrectAnswers holds 1-based positions, so i + 1 is compared; with
                        // answers A, B, C and CorrectAnswers [2], only B gets correct=1.
                        if (objQ.CorrectAnswers.Contains(i + 1))
                            strCorrect = "1";
                        // Sharing the name rb plus the question number groups the radio buttons,
                        // so only one answer per question can be checked.
                        strQuestion.AppendLine("<span><input value=\"" + (i+1).ToString() + "\" correct=" + strCorrect + " id=\"Q" + intQuestions + "A" + i + "\" name=\"rb" + intQuestions + "\" type=\"radio\" ></input> " + WebUtility.HtmlEncode(strAnswerText) + "</span><br />");
                        i++;
                    }
                }
                else if (objQ.QuestionType == "Checkbox")
                {
                    foreach (string strAnswerText in objQ.Answers)
                    {
                        string strCorrect = "0";
                        if (objQ.CorrectAnswers.Contains(i + 1))
                            strCorrect = "1";
                        strQuestion.AppendLine("<span><input correct=" + strCorrect + " id=\"Q" + intQuestions + "A" + i + "\" type=\"checkbox\" text=\"test\"></input> " + WebUtility.HtmlEncode(strAnswerText) + "</span><br />");
                        i++;
                    }


                }
                else
                {
                    // Any type other than "Radio" or "Checkbox" gets a free-text box with no
                    // correct attribute, which the summary counts as manual review.
                    strQuestion.AppendLine("<span><textarea id=\"Q" + intQuestions + "A" + i + "\" rows=\"4\" cols=\"50\"></textarea></span>");
                }
                strQuestion.AppendLine("</div>");
                strQuestion.AppendLine("</div>");
                strHTML.AppendLine(strQuestion.ToString());
                intQuestions++;
            }


            // The ids lblCorrect, lblIncorrect and lblManual here are the elements CreateSummary
            // fills in.
            strHTML.AppendLine("<div id=\"divSummary\" style=\"width:75%;height:75%;align:center;background-color:lightyellow;display:none\">");
            strHTML.AppendLine("<div ><span><strong>Quiz Summary:</strong></span></div>");
            strHTML.AppendLine("<div style=\"text-align:left;width:100%;padding:20px;\">");
            strHTML.AppendLine("<span id=\"lblCorrect\">Correct Answers: </span><br />");
            strHTML.AppendLine("<span id=\"lblIncorrect\">Incorrect Answers: </span><br />");
            strHTML.AppendLine("<span id=\"lblManual\">Answers requiring manual review: </span><br />");
            strHTML.AppendLine("</div>");
            strHTML.AppendLine("</div>");
           

            strHTML.AppendLine("</div>");
            strHTML.AppendLine("<div style=\"width:100%;font-family:Arial; text-align:center;\"><a href=\"http://www.jalletix.com\">http://www.jalletix.com</a></div>");
            // Runs last so that the navigation links and title element above already exist when
            // UpdateTitle looks them up.
            strHTML.AppendLine("<script> UpdateTitle(); </script>");
            strHTML.AppendLine("</body></HTML>");
            return strHTML.ToString(); 
        }
    }
}
