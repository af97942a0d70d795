/*
 * Builds CourseAddress objects that locate a lifecycle section, subsection, practice test group or
 * content page by their MasterIds. Each method sets only the ids from the item's own level up to
 * the section and leaves deeper levels null. For example, an address from GetForSection carries
 * just the section id.
 */
using System;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class CourseAddressBuilder : ICourseAddressBuilder
    {
        public CourseAddress GetForSection(ILifecycleSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            var address = new CourseAddress();
            address.CourseUserSectionId = section.Section.MasterId;

            return address;
        }

        public CourseAddress GetForSubsection(ILifecycleSubsection subsection)
        {
            if (subsection == null)
            {
                throw new ArgumentNullException(nameof(subsection));
            }

            var address = new CourseAddress();
            address.CourseUserSubsectionId = subsection.Subsection.MasterId;
            address.CourseUserSectionId = subsection.Section.MasterId;

            return address;
        }

        /// <summary>
        /// A practice test group reaches its section and subsection through its test's subsection.
        /// The content page id stays null.
        /// </summary>
        public CourseAddress GetForPracticeTestGroup(ILifecyclePracticeTestGroup group)
        {
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            var address = new CourseAddress();
            address.CourseUserSectionId = group.Test.Subsection.Section.MasterId;
            address.CourseUserSubsectionId = group.Test.Subsection.Subsection.MasterId;
            address.CourseUserPracticeTestGroupId = group.Group.MasterId;

            return address;
        }

        /// <summary>
        /// The practice test group id stays null here; the section and subsection ids come from the
        /// content page's own references.
        /// </summary>
        public CourseAddress GetForContentPage(ILifecycleContentPage contentPage)
        {
            if (contentPage == null)
            {
                throw new ArgumentNullException(nameof(contentPage));
            }

            var address = new CourseAddress();
            address.CourseUserSubsectionId = contentPage.Subsection.MasterId;
            address.CourseUserSectionId = contentPage.Section.MasterId;
            address.CourseUserContentPageId = contentPage.ContentPage.MasterId;

            return address;
        }
    }
}
