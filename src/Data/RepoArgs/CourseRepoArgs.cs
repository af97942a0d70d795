/*
 * Holds optional filter values for course queries, where each nullable property can be left unset.
 */
using System;

namespace Zalrivel.Sitefinity.LMS.Data.RepoArgs
{
    public class CourseRepoArgs
    {
        public Guid? CategoryId { get; set; }
        public Guid? RegisteredUserId { get; set; }
        public Guid? NotSignedUpUserId { get; set; }
        public DateTime? MaxReleaseDate { get; set; }
        public DateTime? MinTerminationDate { get; set; }
        public bool CourseUsersDoesntExceedMax { get; set; }
    }
}
