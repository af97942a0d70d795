/*
 * Wraps one content page record together with the CourseUser, section and subsection records it
 * sits under, so other code can handle it as an ILifecycleContentPage. All four records are
 * required and fixed at construction. Completion logic does not live here; MarkComplete passes the
 * whole chain of records to the injected IContentPageCompleteSetter.
 */
using System;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class LifecycleContentPage: ILifecycleContentPage
    {
        private readonly IContentPageCompleteSetter _completeSetter;


        public LifecycleContentPage(
            CourseUser courseUser, 
            CourseUserSection section, 
            CourseUserSubsection subsection,
            CourseUserContentPage contentPage,
            IContentPageCompleteSetter completeSetter
        )
        {
            if(courseUser == null) { throw new ArgumentNullException("courseUser"); }
            if(section == null) { throw new ArgumentNullException("section"); }
            if(subsection == null) { throw new ArgumentNullException("subsection"); }
            if(contentPage == null) { throw new ArgumentNullException("contentPage"); }
            if(completeSetter == null) { throw new ArgumentNullException("completeSetter"); }

            _completeSetter = completeSetter;
            
            CourseUser = courseUser;
            Section = section;
            Subsection = subsection;
            ContentPage = contentPage;
        }
        

        public CourseUser CourseUser { get; }
        public CourseUserSection Section { get; }
        public CourseUserSubsection Subsection { get; }
        public CourseUserContentPage ContentPage { get; }


        /// <summary>
        /// Delegates entirely to the setter given at construction, passing the page along with its
        /// parent records.
        /// </summary>
        public void MarkComplete()
        {
            _completeSetter.MarkComplete(CourseUser, Section, Subsection, ContentPage);
        }
        
    }
}
