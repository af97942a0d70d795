/*
 * Scores a multiple-choice question all or nothing: it earns full points only when every answer's
 * selection matches its correctness, and zero otherwise.
 */
using System;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class MultipleChoicePointsEarnedCalculator : IMultipleChoicePointsEarnedCalculator
    {
        #region IMultipleChoicePointsEarnedCalculator Members

        public void CalculatePointsEarned(ILifecycleQuestion question)
        {
            if (question == null) throw new ArgumentNullException("question");
            if (question.Question.IsMultipleChoice == false) throw new InvalidOperationException("Question is not multiple choice.");

            // With correct answers A and C, selecting only A leaves C mismatched and scores 0; the
            // score is set on the entity but not saved here.
            if (question.Answers.Any(x => x.Answer.Selected != x.Answer.IsCorrect))
            {
                question.Question.PointsEarned = 0;
            }
            else
            {
                question.Question.PointsEarned = question.Question.Points;
            }
        }

        #endregion
    }
}
