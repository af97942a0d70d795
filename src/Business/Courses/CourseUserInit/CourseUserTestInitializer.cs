/*
 * Copies a course's test into question groups, questions and answers owned by one enrolled user.
 * InitTest does nothing when the course has no test. Otherwise CopyQuestionGroups picks test
 * groups and then question groups within each one. It flattens those into CourseUserQuestionGroup
 * records under the course user, and CopyQuestions and CopyAnswers copy the items below them. An
 * empty test, an empty group or a multiple-choice question without answers throws
 * ValidationException partway through, after some inserts are already made. No save happens here.
 */
using Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Exceptions;
using System.Collections.Generic;

namespace Zalrivel.Sitefinity.LMS.Business.Courses.CourseUserInit
{
    public class CourseUserTestInitializer : ICourseUserTestInitializer
    {
        readonly IListItemPicker _listItemPicker;
        readonly IRepositoryFactory _repoFactory;

        public CourseUserTestInitializer(IRepositoryFactory repoFactory, IListItemPicker listItemPicker)
        {
            this._listItemPicker = listItemPicker;
            this._repoFactory = repoFactory;
        }

        public void InitTest(Course course, CourseUser courseUser)
        {
            if (course == null)
            {
                throw new System.ArgumentNullException("course");
            }
            if (courseUser == null)
            {
                throw new System.ArgumentNullException("courseUser");
            }

            var test = _repoFactory.TestRepository.FindByCourseId(course.MasterId);

            // A course without a test is valid and gets no test records.
            if (test == null)
            {
                return;
            }

            CopyQuestionGroups(courseUser, test);
        }

        private void CopyQuestionGroups(CourseUser courseUser, Test test)
        {
            var testGroups = _repoFactory.TestGroupRepository.FindByTestId(test.MasterId);
            // The emptiness check runs on the full list, before picking.
            if (testGroups.Count == 0)
            {
                throw new ValidationException("Cant start a course with no test groups.");
            }

            // An unset NumberOfTestGroupsToUse becomes 0, which keeps every group.
            // RandomTestGroupOrder shuffles them.
            testGroups = _listItemPicker.PickItems(testGroups, test.NumberOfTestGroupsToUse.GetValueOrDefault(), test.RandomTestGroupOrder);

            // One counter spans all test groups, so the flattened question groups are numbered 0
            // to n-1 across the whole test. Two test groups that yield 2 and 3 question groups get
            // orders 0, 1 and then 2, 3, 4.
            var order = 0;
            foreach (var currentTestGroup in testGroups)
            {
                var questionGroups = _repoFactory.QuestionGroupRepository.FindByTestGroupId(currentTestGroup.MasterId);
                if (questionGroups.Count == 0)
                {
                    throw new ValidationException("Cant start a course with empty test groups.");
                }

                questionGroups = _listItemPicker.PickItems(questionGroups, currentTestGroup.NumberOfQuestionGroupsToUse.GetValueOrDefault(), currentTestGroup.RandomQuestionGroupOrder);

                for (var i = 0; i < questionGroups.Count; i++)
                {
                    var currentQuestionGroup = questionGroups[i];
                    // The title joins both levels, so a test group "Part A" with a question group
                    // "Algebra" becomes "Part A - Algebra".
                    var cuQuestionGroup = new CourseUserQuestionGroup
                    {
                        Title = string.Format("{0} - {1}", currentTestGroup.Title, currentQuestionGroup.Title),
                        Order = order++,
                        Content = currentQuestionGroup.Content
                    };

                    _repoFactory.CourseUserQuestionGroupRepository.Insert(courseUser.MasterId, cuQuestionGroup);
                    CopyQuestions(currentQuestionGroup, cuQuestionGroup);
                }
            }
        }

        private void CopyQuestions(QuestionGroup testQuestionGroup, CourseUserQuestionGroup cuQuestionGroup)
        {
            var testQuestions = _repoFactory.QuestionRepository.FindByQuestionGroupId(testQuestionGroup.MasterId);
            if (testQuestions.Count == 0)
            {
                throw new ValidationException("Cant start a course with empty question groups.");
            }

            // Questions are picked per group, and Order restarts at 0 within each group.
            testQuestions = _listItemPicker.PickItems(testQuestions, testQuestionGroup.NumberOfQuestionsToUse.GetValueOrDefault(), testQuestionGroup.RandomOrder);

            for (var i = 0; i < testQuestions.Count; i++)
            {
                var testQuestion = testQuestions[i];
                // ActualAnswer and PointsEarned start null and are filled in later by answering
                // and grading.
                var cuQuestion = new CourseUserQuestion
                {
                    ActualAnswer = null,
                    FreeTextAnswer = testQuestion.FreeTextAnswer,
                    IsMultipleChoice = testQuestion.IsMultipleChoice,
                    Order = i,
                    Points = testQuestion.Points,
                    PointsEarned = null,
                    Summary = testQuestion.Summary,
                    Title = testQuestion.Title
                };

                _repoFactory.CourseUserQuestionRepository.Insert(cuQuestionGroup.MasterId, cuQuestion);
                CopyAnswers(testQuestion, cuQuestion);
            }
        }

        private void CopyAnswers(Question testQuestion, CourseUserQuestion cuQuestion)
        {
            var testAnswers = _repoFactory.MultipleChoiceAnswerRepository.FindByQuestionId(testQuestion.MasterId);

            // Free-text questions may have no answers, but multiple-choice ones must have at least
            // one.
            if (testAnswers.Count == 0 && testQuestion.IsMultipleChoice)
            {
                throw new ValidationException("Cant start a course with multiple choice questions that have no defined answers.");
            }

            // Every answer is copied in its source Order and starts unselected, keeping IsCorrect
            // for grading.
            foreach (var testAnswer in testAnswers)
            {
                var cuAnswer = new CourseUserMultipleChoiceAnswer
                {
                    Title = testAnswer.Title,
                    IsCorrect = testAnswer.IsCorrect,
                    Order = testAnswer.Order,
                    Selected = false
                };

                _repoFactory.CourseUserMultipleChoiceAnswerRepository.Insert(cuQuestion.MasterId, cuAnswer);
            }
        }
    }
}
