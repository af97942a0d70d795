/*
 * Fills a CourseUserSection from dynamic content with its localized content, completion flag,
 * position and completion time.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseUserSectionFactory : Utils.Data.EntityFactory<CourseUserSection>, ICourseUserSectionFactory
    {
        protected override void LoadFields(CourseUserSection entity, IDynamicContentWrapper content)
        {
            entity.Content = content.GetValue<Lstring>("Content");
            entity.Completed = content.GetValue<bool>("Completed");
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
            // CompletedOn is nullable and is read separately from Completed, so nothing here makes
            // the flag and the timestamp agree.
            entity.CompletedOn = content.GetValue<DateTime?>("CompletedOn");
        }
    }
}
