/*
 * Sets only the Order of a CourseUserPracticeTestQuestion from dynamic content, and no other field
 * is read here. The stored decimal is rounded to an int, so 3.0 gives 3.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseUserPracticeTestQuestionFactory : Utils.Data.EntityFactory<CourseUserPracticeTestQuestion>, ICourseUserPracticeTestQuestionFactory
    {
        protected override void LoadFields(CourseUserPracticeTestQuestion entity, IDynamicContentWrapper content)
        {
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
        }
    }
}
