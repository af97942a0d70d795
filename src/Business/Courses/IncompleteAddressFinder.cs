/*
 * Finds the address of the first item the learner has not completed by walking the course
 * depth-first. Each section is checked before its subsections, and each subsection before its
 * content pages, so an incomplete parent is returned ahead of any incomplete child. Addresses come
 * from the injected ICourseAddressBuilder.
 */
using System;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class IncompleteAddressFinder : IIncompleteAddressFinder
    {
        private readonly ICourseAddressBuilder _addressBuilder;

        public IncompleteAddressFinder(
            ICourseAddressBuilder addressBuilder
        )
        {
            if(addressBuilder == null) { throw new ArgumentNullException("addressBuilder"); }

            _addressBuilder = addressBuilder;            
        }

        public CourseAddress FindFirstIncomplete(ILifecycleCourse course)
        {
            if(course == null) { throw new ArgumentNullException("course"); }

            foreach(var section in course.Sections)
            {
                if(section.Section.Completed == false)
                {
                    return _addressBuilder.GetForSection(section);
                }

                foreach(var subsection in section.Subsections)
                {
                    if(subsection.Subsection.Completed == false)
                    {
                        return _addressBuilder.GetForSubsection(subsection);
                    }

                    foreach(var contentPage in subsection.ContentPages)
                    {
                        if(contentPage.ContentPage.Completed == false)
                        {
                            return _addressBuilder.GetForContentPage(contentPage);
                        }
                    }
                }
            }

            // When nothing is incomplete the learner is sent back to the first section.
            return _addressBuilder.GetForSection(course.Sections.First());
        }
    }    
}
