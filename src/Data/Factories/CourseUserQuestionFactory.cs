/*
 * Copies a CourseUserQuestion's text, answers, multiple-choice flag, position and scoring values
 * from dynamic content onto the entity. Order is rounded from decimal to int, and the two point
 * values stay decimal.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseUserQuestionFactory : Utils.Data.EntityFactory<CourseUserQuestion>, ICourseUserQuestionFactory
    {
        protected override void LoadFields(CourseUserQuestion entity, IDynamicContentWrapper content)
        {
            entity.Summary = content.GetValue<Lstring>("Summary");
            entity.FreeTextAnswer = content.GetValue<Lstring>("FreeTextAnswer");
            entity.IsMultipleChoice = content.GetValue<bool>("IsMultipleChoice");
            entity.Order = Convert.ToInt32(content.GetValue<decimal>("Order"));
            entity.Points = content.GetValue<decimal>("Points");
            // Unlike Points, PointsEarned is read as a nullable decimal, so an empty value stays
            // null instead of becoming 0.
            entity.PointsEarned = content.GetValue<decimal?>("PointsEarned");
            entity.ActualAnswer = content.GetValue<Lstring>("ActualAnswer");
        }
    }
}
