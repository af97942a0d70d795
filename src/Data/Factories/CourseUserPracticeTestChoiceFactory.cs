/*
 * Fills a CourseUserPracticeTestChoice from dynamic content with its correct and selected flags
 * and its position among the other choices.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseUserPracticeTestChoiceFactory : Utils.Data.EntityFactory<CourseUserPracticeTestChoice>, ICourseUserPracticeTestChoiceFactory
    {
        protected override void LoadFields(CourseUserPracticeTestChoice entity, IDynamicContentWrapper content)
        {
            entity.IsCorrect = content.GetValue<bool>("IsCorrect");
            entity.Selected = content.GetValue<bool>("Selected");
            // Order is stored as a decimal, and Convert.ToInt32 rounds it, so 2.5 becomes 2. A
            // value outside the Int32 range throws OverflowException.
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
