/*
 * Records a user's choices for one practice-test group by rewriting the selected flag on every
 * choice, then saving once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class PracticeTestAnswerSaver : IPracticeTestAnswerSaver
    {
        private readonly IRepositoryFactory _repoFactory;

        public PracticeTestAnswerSaver(
            IRepositoryFactory repoFactory)
        {
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");

            _repoFactory = repoFactory;
        }

        #region IPracticeTestAnswerSaver Members

        public void UpdateAnswers(ILifecyclePracticeTestGroup group, IList<Guid> selectedCourseUserPracticeTestChoiceMasterIds)
        {
            if (group == null) throw new ArgumentNullException("group");
            if (selectedCourseUserPracticeTestChoiceMasterIds == null) throw new ArgumentNullException("selectedCourseUserPracticeTestChoiceMasterIds");

            foreach (ILifecyclePracticeTestQuestion question in group.Questions)
            {
                foreach (var choice in question.Choices)
                {
                    // Choices missing from the list are set to false, so a submission replaces
                    // earlier selections; with ids {X} and choices X and Y, X becomes selected and
                    // Y is cleared.
                    choice.Choice.Selected = selectedCourseUserPracticeTestChoiceMasterIds.Contains(choice.Choice.MasterId);
                    _repoFactory.CourseUserPracticeTestChoiceRepository.Update(choice.Choice);
                }
            }

            // One save at the end commits the updates for all questions together.
            _repoFactory.SaveChanges();
        }

        #endregion
    }
}
