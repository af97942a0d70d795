/*
 * Grades a finished test for an enrolled user and records whether they passed. ProcessTestResults
 * first checks the course and test state. CalculateQuestionPoints then scores each question and
 * stores the total in CourseUser.PointsAchieved. CalculatePassed reads that total, so it must run
 * second. The course user is then updated and everything is saved with one SaveChanges.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class TestResultProcessor : ITestResultProcessor
    {
        readonly IRepositoryFactory _repoFactory;
        readonly IMultipleChoicePointsEarnedCalculator _mcPointsEarnedCalc;
        readonly IFreeTextPointsEarnedCalculator _freeTextPointsEarnedCalc;

        public TestResultProcessor(IRepositoryFactory repoFactory, IMultipleChoicePointsEarnedCalculator mcPointsEarnedCalc, IFreeTextPointsEarnedCalculator freeTextPointsEarnedCalc)
        {
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            if (mcPointsEarnedCalc == null)
            {
                throw new ArgumentNullException("mcPointsEarnedCalc");
            }
            if (freeTextPointsEarnedCalc == null)
            {
                throw new ArgumentNullException("freeTextPointsEarnedCalc");
            }
            _repoFactory = repoFactory;
            _mcPointsEarnedCalc = mcPointsEarnedCalc;
            _freeTextPointsEarnedCalc = freeTextPointsEarnedCalc;
        }
        public void ProcessTestResults(ILifecycleCourse course)
        {
            if (course == null)
            {
                throw new ArgumentNullException("course");
            }
            // Every condition must hold, including AutoEvaluate on the course. Failing any of them
            // throws the same exception before anything is changed.
            if (!course.IsRegistered || !course.IsEnded || !course.Test.IsStarted || !course.Test.IsEnded || !course.Course.AutoEvaluate)
            {
                throw new InvalidOperationException("The course and test must be completed before processing test results.");
            }

            CalculateQuestionPoints(course);
            CalculatePassed(course);

            _repoFactory.CourseUserRepository.Update(course.CourseUser);
            _repoFactory.SaveChanges();
        }

        private void CalculatePassed(ILifecycleCourse course)
        {
            var maxScore = 100;
            var totalPossible = course.Test.TotalPoints;
            var actualPoints = course.CourseUser.PointsAchieved;

            // A test worth no points counts as passed without scoring. This also keeps the
            // division below from running with a zero divisor.
            if (totalPossible <= 0)
            {
                course.CourseUser.Passed = true;
                return;
            }

            //  ( actual achieved points / total possible points) * 100
            var calculatedScore = (actualPoints / totalPossible) * maxScore;

            course.CourseUser.Passed = calculatedScore >= course.CourseUser.PassScore;
            // A pass sets CertificationDate to now and a fail clears it, so reprocessing reflects
            // the latest result.
            if (course.CourseUser.Passed)
            {
                course.CourseUser.CertificationDate = System.DateTime.Now;
            }
            else
            {
                course.CourseUser.CertificationDate = null;
            }

        }

        private void CalculateQuestionPoints(ILifecycleCourse course)
        {
            decimal calculatedPoints = 0M;

            foreach (var testQuestionGroup in course.Test.QuestionGroups)
            {
                foreach (var cuQuestion in testQuestionGroup.Questions)
                {
                    // The question's type picks the calculator. Each calculator is expected to set
                    // the question's PointsEarned, which is read straight afterwards.
                    if (cuQuestion.Question.IsMultipleChoice)
                    {
                        _mcPointsEarnedCalc.CalculatePointsEarned(cuQuestion);
                    }
                    else
                    {
                        _freeTextPointsEarnedCalc.CalculatePointsEarned(cuQuestion);
                    }

                    // A question still without PointsEarned adds 0 to the total.
                    calculatedPoints += cuQuestion.Question.PointsEarned.GetValueOrDefault();
                    // Each graded question is updated individually, and the changes are saved by
                    // the final SaveChanges in ProcessTestResults.
                    _repoFactory.CourseUserQuestionRepository.Update(cuQuestion.Question);
                }
            }

            course.CourseUser.PointsAchieved = calculatedPoints;
        }
    }
}
