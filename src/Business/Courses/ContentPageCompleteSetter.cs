/*
 * Records that a user has finished one content page of a course and saves that change at once.
 */
using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class ContentPageCompleteSetter : Interfaces.IContentPageCompleteSetter
    {
        private readonly IRepositoryFactory _repoFactory;

        public ContentPageCompleteSetter(IRepositoryFactory repoFactory)
        {
            if (repoFactory == null)
            {
                throw new ArgumentNullException(nameof(repoFactory));
            }

            _repoFactory = repoFactory;
        }

        /// <summary>
        /// All four arguments must be non-null, but only contentPage is changed; the course user,
        /// section and subsection are only checked. The completion time is local server time from
        /// DateTime.Now. SaveChanges follows Update immediately, so each call persists its own
        /// change rather than waiting for a caller to save.
        /// </summary>
        public void MarkComplete(CourseUser courseUser, CourseUserSection section, CourseUserSubsection subsection, CourseUserContentPage contentPage)
        {
            if (courseUser == null)
            {
                throw new ArgumentNullException(nameof(courseUser));
            }

            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            if (subsection == null)
            {
                throw new ArgumentNullException(nameof(subsection));
            }

            if (contentPage == null)
            {
                throw new ArgumentNullException(nameof(contentPage));
            }

            contentPage.CompletedOn = DateTime.Now;
            contentPage.Completed = true;
            _repoFactory.CourseUserContentPageRepository.Update(contentPage);
            _repoFactory.SaveChanges();
        }
    }
}
