/*
 * Course entity holding scoring, scheduling, pricing and certificate options, plus the
 * notification addresses and email subjects used by the test-completed emails.
 */
using System;
using Zalrivel.Sitefinity.Utils.Data.Entities;

namespace Zalrivel.Sitefinity.LMS.Data.Entities
{
	public class Course : Entity
	{
		public string Summary { get; set; }
		public bool IssueCertificate { get; set; }
		public bool AutoEvaluate { get; set; }
		public DateTime? TerminationDate { get; set; }
		public decimal PassScore { get; set; }
		public DateTime? ReleaseDate { get; set; }
		public int MaxUsersThatCanTakeTest { get; set; }
		public int EstimatedTestTimeInMinutes { get; set; }
		public decimal CreditHoursIssued { get; set; }
		public decimal CostToTakeCourse { get; set; }
		/// <summary>
		/// Must be non-blank for the admin email; the blank user or admin subjects fall back to the
		/// title plus " Test Completed".
		/// </summary>
		public string NotificationEmailsForTestCompletion { get; set; }
		public string PassedUserEmailSubject { get; set; }
		public string PassedSupervisorEmailSubject { get; set; }
		public string PassedAdminEmailSubject { get; set; }
	}
}
