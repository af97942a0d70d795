/*
 * Returns a registered user's course test to its unstarted state: it clears the course-user test
 * fields and every stored answer, then commits everything with one save.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class TestResetter : ITestResetter
    {
        private readonly IRepositoryFactory _repoFactory;

        public TestResetter(IRepositoryFactory repoFactory)
        {
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");

            _repoFactory = repoFactory;
        }

        public void ResetTest(ILifecycleCourse course)
        {
            if (course == null) throw new ArgumentNullException("course");

            // An unregistered user is refused before any field is changed.
            if (course.IsRegistered == false) throw new InvalidOperationException("Can not reset test since user is not registered for this course.");

            UpdateCourseUser(course);

            UpdateQuestions(course);

            // Both helpers only queue updates; this single save commits the course user and all
            // answers together.
            _repoFactory.SaveChanges();
        }

        private void UpdateQuestions(ILifecycleCourse course)
        {
            foreach (ILifecycleQuestionGroup group in course.Test.QuestionGroups)
            {
                foreach (ILifecycleQuestion question in group.Questions)
                {
                    // Multiple-choice questions are cleared by unselecting each answer, and
                    // free-text ones by setting ActualAnswer to an empty string, the same value
                    // TestGroupAnswerSaver writes for a missing reply.
                    if (question.Question.IsMultipleChoice)
                    {
                        UpdateAnswers(question);
                    }
                    else
                    {
                        question.Question.ActualAnswer = "";
                        _repoFactory.CourseUserQuestionRepository.Update(question.Question);
                    }
                }
            }
        }

        private void UpdateAnswers(ILifecycleQuestion question)
        {
            const bool defaultAnswer = false;

            foreach (ILifecycleMultipleChoiceAnswer answer in question.Answers)
            {
                answer.Answer.Selected = defaultAnswer;
                _repoFactory.CourseUserMultipleChoiceAnswerRepository.Update(answer.Answer);
            }
        }

        private void UpdateCourseUser(ILifecycleCourse course)
        {
            // Clearing TestStarted and TestCompleted makes IsStarted and IsEnded false again and
            // TimeTaken null, so BeginTest can run again; points drop to zero and Passed to false.
            course.CourseUser.CertificationDate = null;
            course.CourseUser.TestStarted = null;
            course.CourseUser.TestCompleted = null;
            course.CourseUser.CourseEnded = null;
            course.CourseUser.PointsAchieved = 0;
            course.CourseUser.Passed = false;
            _repoFactory.CourseUserRepository.Update(course.CourseUser);
        }
    }
}
