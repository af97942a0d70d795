/*
 * Saves a user's answers for one test question group: multiple-choice selections arrive as a list
 * of answer ids and free-text replies as id and answer pairs. Each question passes through both
 * updaters, and each updater returns early for the kind of question it does not handle. Entities
 * are queued for update question by question and committed by one save at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class TestGroupAnswerSaver : ITestGroupAnswerSaver
    {
        private readonly IRepositoryFactory _repoFactory;

        public TestGroupAnswerSaver(
            IRepositoryFactory repoFactory)
        {
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");

            _repoFactory = repoFactory;
        }

        #region ITestGroupAnswerSaver Members

        public void SaveAnswers(ILifecycleQuestionGroup group, IList<Guid> selectedMultipleChoiceAnswerIds, IList<FreeTextAnswer> freeTextAnswers)
        {
            if (group == null) throw new ArgumentNullException("group");
            if (selectedMultipleChoiceAnswerIds == null) throw new ArgumentNullException("selectedMultipleChoiceAnswerIds");
            if (freeTextAnswers == null) throw new ArgumentNullException("freeTextAnswers");
            // Null entries are rejected up front because UpdateFreeText reads each entry's id
            // while searching.
            if (freeTextAnswers.Any(x => x == null)) throw new NullReferenceException("No null items allowed in freeTextAnswers");

            foreach (var question in group.Questions)
            {
                UpdateMultipleChoice(question, selectedMultipleChoiceAnswerIds);
                UpdateFreeText(question, freeTextAnswers);
            }

            _repoFactory.SaveChanges();
        }

        public void UpdateFreeText(ILifecycleQuestion question, IList<FreeTextAnswer> answers)
        {
            if (question.Question.IsMultipleChoice) return;

            // If two entries share a question id, the first one wins.
            FreeTextAnswer answer = answers.FirstOrDefault(x => x.CourseUserQuestionMasterId == question.Question.MasterId);
            // A question with no submitted entry is set to an empty string, so a submission
            // replaces any earlier answer.
            if (answer == null)
            {
                question.Question.ActualAnswer = "";
            }
            else
            {
                question.Question.ActualAnswer = answer.Answer;
            }

            // This only queues the update; UpdateFreeText does not save, so a caller that uses it
            // directly must call SaveChanges itself.
            _repoFactory.CourseUserQuestionRepository.Update(question.Question);
        }

        #endregion

        private void UpdateMultipleChoice(ILifecycleQuestion question, IList<Guid> selectedMultipleChoiceAnswerIds)
        {
            if (question.Question.IsMultipleChoice == false) return;

            foreach (var answer in question.Answers)
            {
                // Answers whose ids are missing from the list become unselected, so the list is
                // taken as the full set of selections for the group.
                answer.Answer.Selected = selectedMultipleChoiceAnswerIds.Contains(answer.Answer.MasterId);

                _repoFactory.CourseUserMultipleChoiceAnswerRepository.Update(answer.Answer);
            }
        }
    }
}
