/*
 * Loads a CourseUserPracticeTestGroup's localized group text and its integer position from the
 * dynamic content item that backs it.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseUserPracticeTestGroupFactory : Utils.Data.EntityFactory<CourseUserPracticeTestGroup>, ICourseUserPracticeTestGroupFactory
    {
        protected override void LoadFields(CourseUserPracticeTestGroup entity, IDynamicContentWrapper content)
        {
            entity.GroupContent = content.GetValue<Lstring>("GroupContent");
            // The decimal order is rounded to the nearest integer with halves going to even, so
            // 1.5 and 2.5 both become 2.
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
