/*
 * Turns a course into a navigation tree for display: a root, one node per section, the section's
 * subsections under each, and under each subsection its content pages followed by an optional
 * practice-test entry. Each node gets its title, its completion flag and a course address from the
 * injected address builder. The three private builders call each other in that order, and each
 * adds nodes to the parent it is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Business.Courses.Interfaces;
using Zalrivel.Sitefinity.LMS.Business.Settings.Interfaces;

namespace Zalrivel.Sitefinity.LMS.Business.Courses
{
    public class NavTreeBuilder : INavTreeBuilder
    {
        private readonly ICourseAddressBuilder _addressBuilder;
        private readonly IAppSettings _appSettings;

        public NavTreeBuilder(ICourseAddressBuilder addressBuilder, IAppSettings appSettings)
        {
            if (addressBuilder == null) throw new ArgumentNullException("addressBuilder");
            if (appSettings == null) throw new ArgumentNullException("appSettings");

            _addressBuilder = addressBuilder;
            _appSettings = appSettings;
        }

        #region INavTreeBuilder Members

        public NavTreeItem GetNavTree(ILifecycleCourse course)
        {
            if (course == null) throw new ArgumentNullException("course");

            // The root is a placeholder titled Root with no Location; only its children are real
            // course items.
            NavTreeItem root = new NavTreeItem
                                   {
                                       Title = "Root",
                                       Children = new List<NavTreeItem>()
                                   };
            // Sections are added in the order the course lists them, and the same holds at every
            // lower level.
            BuildSections(course.Sections, root);
            return root;
        }

        #endregion

        private void BuildSections(IList<ILifecycleSection> sections, NavTreeItem root)
        {
            foreach (var section in sections)
            {
                var item = new NavTreeItem
                               {
                                   Title = section.Section.Title,
                                   Children = new List<NavTreeItem>(),
                                   Location = _addressBuilder.GetForSection(section),
                                   IsComplete = section.Section.Completed
                               };
                BuildSubsections(section.Subsections, item);

                root.Children.Add(item);
            }
        }

        private void BuildSubsections(IList<ILifecycleSubsection> subsections, NavTreeItem parent)
        {
            foreach (var subsection in subsections)
            {
                var item = new NavTreeItem
                               {
                                   Title = subsection.Subsection.Title,
                                   Children = new List<NavTreeItem>(),
                                   Location = _addressBuilder.GetForSubsection(subsection),
                                   IsComplete = subsection.Subsection.Completed
                               };
                BuildContentPages(subsection.ContentPages, subsection, item);

                parent.Children.Add(item);
            }
        }

        /// <summary>
        /// Takes the subsection as well as its pages because the practice-test entry belongs to the
        /// subsection.
        /// </summary>
        private void BuildContentPages(IList<ILifecycleContentPage> contentPages, ILifecycleSubsection subsection, NavTreeItem parent)
        {
            foreach (var contentPage in contentPages)
            {
                var item = new NavTreeItem
                               {
                                   Title = contentPage.ContentPage.Title,
                                   Children = new List<NavTreeItem>(),
                                   Location = _addressBuilder.GetForContentPage(contentPage),
                                   IsComplete = contentPage.ContentPage.Completed
                               };

                parent.Children.Add(item);
            }

            // The practice-test entry is added only when a test exists with at least one group,
            // and it always comes after the content pages.
            if (subsection.PracticeTest != null && subsection.PracticeTest.Groups.Count > 0)
            {
                // It links to the first group and leaves IsComplete at its default of false
                // because no completion is read for it; its title comes from application settings.
                var item = new NavTreeItem
                               {
                                   Title = _appSettings.PracticeTestTitle,
                                   Children = new List<NavTreeItem>(),
                                   Location = _addressBuilder.GetForPracticeTestGroup(subsection.PracticeTest.Groups.First()),
                               };

                parent.Children.Add(item);
            }
        }
    }
}
