/*
 * Marks a user's course section as complete, stamps it with the current local time and saves it at
 * once.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class SectionCompleteSetter : ISectionCompleteSetter
    {
        private readonly IRepositoryFactory _repoFactory;

        public SectionCompleteSetter(IRepositoryFactory repoFactory)
        {
            _repoFactory = repoFactory;
        }

        #region ISectionCompleteSetter Members

        public void MarkComplete(CourseUserSection section)
        {
            if (section == null) throw new ArgumentNullException("section");

            section.Completed = true;
            // Calling this again on a completed section keeps Completed true but moves CompletedOn
            // to the new time.
            section.CompletedOn = DateTime.Now;

            _repoFactory.CourseUserSectionRepository.Update(section);
            _repoFactory.SaveChanges();
        }

        #endregion
    }
}
