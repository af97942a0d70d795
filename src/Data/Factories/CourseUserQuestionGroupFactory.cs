/*
 * Loads a CourseUserQuestionGroup's localized content and its integer position from dynamic
 * content. The decimal order is rounded, so 4.5 gives 4.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseUserQuestionGroupFactory : Utils.Data.EntityFactory<CourseUserQuestionGroup>, ICourseUserQuestionGroupFactory
    {
        protected override void LoadFields(CourseUserQuestionGroup entity, IDynamicContentWrapper content)
        {
            entity.Content = content.GetValue<Lstring>("Content");
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
