/*
 * Marks a user's subsection as complete, stamps it with the current local time and saves it at
 * once.
 */
using System;

using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class SubsectionCompleteSetter : ISubsectionCompleteSetter
    {
        private readonly IRepositoryFactory _repoFactory;

        public SubsectionCompleteSetter(IRepositoryFactory repoFactory)
        {
            _repoFactory = repoFactory;
        }

        #region ISubsectionCompleteSetter Members

        public void MarkComplete(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection)
        {
            // Each argument is required; a null one raises ArgumentNullException before anything
            // is changed.
            if (courseUser == null) throw new ArgumentNullException("courseUser");
            if (section == null) throw new ArgumentNullException("section");
            if (subsection == null) throw new ArgumentNullException("subsection");

            subsection.Completed = true;
            // A repeated call replaces CompletedOn with the later time while Completed stays true.
            subsection.CompletedOn = DateTime.Now;

            _repoFactory.CourseUserSubsectionRepository.Update(subsection);
            _repoFactory.SaveChanges();
        }

        #endregion
    }
}
