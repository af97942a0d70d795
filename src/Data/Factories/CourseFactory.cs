/*
 * Copies a course's stored fields from a dynamic content wrapper onto a Course entity, as the
 * course-specific step that overrides LoadFields in the shared EntityFactory<Course>. Empty
 * nullable numbers become zero, the two dates stay nullable, and text fields are read as Lstring.
 */
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using System;
using Telerik.Sitefinity.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Factories
{
    public class CourseFactory : Utils.Data.EntityFactory<Course>, ICourseFactory
    {
        protected override void LoadFields(Course entity, IDynamicContentWrapper content)
        {
            entity.AutoEvaluate = content.GetValue<bool>("AutoEvaluate");
            // An empty cost becomes 0, so later code cannot tell an unset cost from a cost of
            // zero.
            entity.CostToTakeCourse = content.GetValue<decimal?>("CostToTakeCourse") ?? 0;
            entity.CreditHoursIssued = content.GetValue<decimal?>("CreditHoursIssued") ?? 0.0M;
            // The stored value is a decimal, and Convert.ToInt32 rounds to the nearest integer
            // with halves going to the even number, so 12.5 becomes 12 and 13.5 becomes 14.
            entity.EstimatedTestTimeInMinutes = Convert.ToInt32(content.GetValue<decimal?>("EstimatedTestTimeInMinutes") ?? 0);
            entity.IssueCertificate = content.GetValue<bool>("IssueCertificate");
            // This field is read as a non-nullable decimal, so no default of 0 is applied here.
            entity.MaxUsersThatCanTakeTest = Convert.ToInt32(content.GetValue<decimal>("MaxUsersThatCanTakeTest"));
            entity.PassScore = content.GetValue<decimal?>("PassScore") ?? 0.0M;
            entity.ReleaseDate = content.GetValue<DateTime?>("ReleaseDate");
            entity.Summary = content.GetValue<Lstring>("Summary");
            entity.TerminationDate = content.GetValue<DateTime?>("TerminationDate");
            entity.NotificationEmailsForTestCompletion = content.GetValue<Lstring>("NotificationEmailsForTestCompletion");
            entity.PassedUserEmailSubject = content.GetValue<Lstring>("PassedUserEmailSubject");
            entity.PassedSupervisorEmailSubject = content.GetValue<Lstring>("PassedSupervisorEmailSubject");
            entity.PassedAdminEmailSubject = content.GetValue<Lstring>("PassedAdminEmailSubject");
        }
    }
}
