/*
 * Checks scoring, passing and timing of the Basics test and the timed course through
 * ICourseManager and the points calculators, each test on a fresh kernel from TestSite.Start,
 * optionally for a given user id. TakeBasics plays a whole test in-process: it begins the test,
 * saves each question group's answers with SaveTestAnswers, finalises with DoFinalize and reads
 * the course back. EmailTests reuses it. The calculators store their result in the question's
 * PointsEarned, which the asserts read.
 */
using System;
using System.Linq;
using Ninject;
using Xunit;
using Zalrivel.Sitefinity.LMS.Business.Courses;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.LMS.Service.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Tests
{
    public class ScoringTests
    {
        private static readonly Guid Timed = new Guid("00000000-0000-0000-0000-0000000000c7");
        /// <summary>
        /// A learner whose test on the timed course started long ago in the content data.
        /// </summary>
        private static readonly Guid Kim = new Guid("00000000-0000-0000-0000-0000000000ab");

        /// <summary>
        /// Enrols the signed-in learner on Basics unless enrolled, answers its test (the multiple-choice question
        /// right or not, the same free text for both free-text questions) and finalises it as the
        /// controller does; returns the course as read afterwards.
        /// </summary>
        internal static ILifecycleCourse TakeBasics(IKernel kernel, bool multipleChoiceRight, string freeText)
        {
            var manager = kernel.Get<ICourseManager>();
            // Enrols only when needed, so the helper also works for a learner who is already
            // registered.
            if (!manager.GetCourse(TestSite.Basics).IsRegistered)
                manager.GetCourse(TestSite.Basics).StartCourse();
            var course = manager.GetCourse(TestSite.Basics);
            course.Test.BeginTest();
            foreach (var group in course.Test.QuestionGroups)
            {
                // True selects every correct answer and false every wrong one, across all of the
                // group's questions.
                var answers = group.Questions.SelectMany(x => x.Answers).Where(x => multipleChoiceRight == x.Answer.IsCorrect).Select(x => x.Answer.MasterId).ToList();
                var texts = group.Questions.Where(x => !x.Question.IsMultipleChoice)
                    .Select(x => new FreeTextAnswer { CourseUserQuestionMasterId = x.Question.MasterId, Answer = freeText }).ToList();
                // Answers are saved group by group, each with the ids selected in that group and
                // its free texts.
                manager.SaveTestAnswers(group, answers, texts);
            }
            // DoFinalize scores and closes the test; the course is read again so the caller sees
            // the stored result.
            manager.GetCourse(TestSite.Basics).DoFinalize("");
            return manager.GetCourse(TestSite.Basics);
        }

        [Fact]
        public void MultipleChoiceEarnsItsPointsOnlyWhenEveryAnswerIsRight()
        {
            var kernel = TestSite.Start();
            kernel.Get<ICourseManager>().GetCourse(TestSite.Basics).StartCourse();
            var question = kernel.Get<ICourseManager>().GetCourse(TestSite.Basics).Test.QuestionGroups[0].Questions.Single(x => x.Question.IsMultipleChoice);
            var calculator = kernel.Get<IMultipleChoicePointsEarnedCalculator>();

            question.Answers.Single(x => x.Answer.IsCorrect).Answer.Selected = true;
            calculator.CalculatePointsEarned(question);
            // The single correct answer selected scores the question's one point.
            Assert.Equal(1m, question.Question.PointsEarned);

            question.Answers.Single(x => !x.Answer.IsCorrect).Answer.Selected = true;
            calculator.CalculatePointsEarned(question);
            // Adding a wrong selection drops the score to 0, so one error cancels the whole
            // question rather than part of it.
            Assert.Equal(0m, question.Question.PointsEarned);
        }

        [Fact]
        public void FreeTextEarnsTheShareOfKeywordsFoundAsWholeWords()
        {
            var kernel = TestSite.Start();
            kernel.Get<ICourseManager>().GetCourse(TestSite.Basics).StartCourse();
            var question = kernel.Get<ICourseManager>().GetCourse(TestSite.Basics).Test.QuestionGroups[1].Questions.Single();
            var calculator = kernel.Get<IFreeTextPointsEarnedCalculator>();

            question.Question.ActualAnswer = "Only GLOVES, nothing else.";
            calculator.CalculatePointsEarned(question);
            // "GLOVES" matches case-insensitively despite the following comma; that is 1 of the 2
            // keywords, giving 0.5.
            Assert.Equal(0.5m, question.Question.PointsEarned);

            question.Question.ActualAnswer = "masks";
            calculator.CalculatePointsEarned(question);
            // "masks" does not count as the whole word "mask", so it scores 0.
            Assert.Equal(0m, question.Question.PointsEarned);

            question.Question.ActualAnswer = null;
            calculator.CalculatePointsEarned(question);
            // A null answer scores 0 rather than failing.
            Assert.Equal(0m, question.Question.PointsEarned);

            // Empty entries between or after separators are no keywords.
            question.Question.FreeTextAnswer = "gloves;;mask;";
            question.Question.ActualAnswer = "Gloves and a mask";
            calculator.CalculatePointsEarned(question);
            // "gloves;;mask;" yields the two keywords gloves and mask, both found, so the score is
            // 1.
            Assert.Equal(1m, question.Question.PointsEarned);
        }

        [Fact]
        public void LearnerPassesAtThePassScoreAndIsCertified()
        {
            // 1 (multiple choice) + 0 (heart) + 0.5 (gloves of gloves;mask) of 3 points is 50 %, the pass score.
            var passed = TakeBasics(TestSite.Start(TestSite.Ann), true, "gloves");
            Assert.True(passed.CourseUser.Passed);
            Assert.Equal(50m, passed.Test.PercentAchieved);
            Assert.NotNull(passed.CourseUser.CertificationDate);
            Assert.True(passed.IsEnded);

            // Wrong choices and "gloves" give 0 + 0 + 0.5 of 3 points, about 17%, which is below
            // the 50% pass score, so no certification date is set.
            var failed = TakeBasics(TestSite.Start(TestSite.Bob), false, "gloves");
            Assert.False(failed.CourseUser.Passed);
            Assert.Null(failed.CourseUser.CertificationDate);
        }

        [Fact]
        public void TestWorthNoPointsIsPassedInFull()
        {
            var kernel = TestSite.Start();
            var manager = kernel.Get<ICourseManager>();
            var repositories = kernel.Get<IRepositoryFactory>();
            manager.GetCourse(TestSite.Basics).StartCourse();
            foreach (var question in manager.GetCourse(TestSite.Basics).Test.QuestionGroups.SelectMany(x => x.Questions))
            {
                // With every question worth 0 and saved, even all-wrong answers and empty text
                // count as 100% and a pass.
                question.Question.Points = 0;
                repositories.CourseUserQuestionRepository.Update(question.Question);
            }
            repositories.SaveChanges();

            var course = TakeBasics(kernel, false, "");
            Assert.True(course.CourseUser.Passed);
            Assert.Equal(100m, course.Test.PercentAchieved);
        }

        [Fact]
        public void TimerCountsDownFromTheEstimatedTimeAndRunsOut()
        {
            var manager = TestSite.Start().Get<ICourseManager>();
            manager.GetCourse(TestSite.Basics).StartCourse();
            manager.GetCourse(TestSite.Basics).Test.BeginTest();
            var untimed = manager.GetCourse(TestSite.Basics);
            // Basics has no time limit, so no time remaining is reported and the test never times
            // out.
            Assert.Null(untimed.Test.GetTimeRemaining());
            Assert.False(untimed.Test.GetIsTimedOut());

            manager.GetCourse(Timed).StartCourse();
            manager.GetCourse(Timed).Test.BeginTest();
            var timed = manager.GetCourse(Timed);
            // Just begun, the 30-minute test has between 29 and 30 minutes left, allowing for the
            // seconds that have already passed.
            Assert.InRange(timed.Test.GetTimeRemaining().Value.TotalMinutes, 29, 30);
            Assert.False(timed.Test.GetIsTimedOut());

            // kim's test on the same course started long ago (tests/content.json).
            Assert.True(TestSite.Start(Kim).Get<ICourseManager>().GetCourse(Timed).Test.GetIsTimedOut());
        }
    }
}
