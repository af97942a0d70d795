using System;
using System.Linq;
using Zalrivel.Sitefinity.Utils.Objects.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    /// <summary>
    /// Scores a free-text answer by the share of expected keywords that appear as whole words in
    /// the learner's answer.
    /// </summary>
    public class FreeTextPointsEarnedCalculator : IFreeTextPointsEarnedCalculator, IPointsEarnedCalculator
    {
        private readonly IStringHelper _stringHelper;

        public FreeTextPointsEarnedCalculator(
            IStringHelper stringHelper
        )
        {
            if(stringHelper == null) { throw new ArgumentNullException("stringHelper"); }

            _stringHelper = stringHelper;
        }

        public void CalculatePointsEarned(ILifecycleQuestion question)
        {
            if(question == null) { throw new ArgumentNullException("question"); }
            if(question.Question.IsMultipleChoice) { throw new InvalidOperationException("Question is not free text."); }

            // A question with no keyword list awards full points.
            if(string.IsNullOrWhiteSpace(question.Question.FreeTextAnswer))
            {
                question.Question.PointsEarned = question.Question.Points;
                return;
            }

            // Keywords are split on ';' and ','. Empty entries are dropped after trimming below.
            var solution = question.Question.FreeTextAnswer.Split(new char[]{';', ','}).ToList();
            var actualAnswerWords = _stringHelper.GetWords(question.Question.ActualAnswer).ToList();

            // Matching ignores case and surrounding spaces.
            solution = solution.Select(x => x.ToLower().Trim()).Where(x => x.Length > 0).ToList();
            actualAnswerWords = actualAnswerWords.Select(x => x.ToLower().Trim()).ToList();

            var matches = 0;
            foreach(var expected in solution)
            {
                if(actualAnswerWords.Any(x => x == expected))
                {
                    matches++;
                }
            }

            // Points are scaled by the share of keywords matched. For example, 2 of 4 keywords on
            // a 10-point question scores 5. A list of separators alone awards full points, as no
            // list does.
            var percentage = solution.Count == 0 ? 1m : (decimal)matches / solution.Count;

            question.Question.PointsEarned = question.Question.Points * percentage;
        }
    }
}
