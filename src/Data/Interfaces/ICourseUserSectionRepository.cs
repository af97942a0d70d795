/*
 * Stores a learner's section records under a course user, with counts, lookup by master id and a
 * header image per section.
 */
using System;
using System.Collections.Generic;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.Utils.Data.Repositories.Interfaces;
using Telerik.Sitefinity.Libraries.Model;

namespace Zalrivel.Sitefinity.LMS.Data.Interfaces
{
  public interface ICourseUserSectionRepository : IRepository<CourseUserSection>
  {
    /// <summary>
    /// completedOnly true limits the count to completed sections; false counts all of them.
    /// </summary>
    int GetCountForCourseUser(Guid courseUserId, bool completedOnly);
    
    IList<CourseUserSection> FindByCourseUserId(Guid courseUserId);

    CourseUserSection FindById(Guid masterId);

    /// <summary>
    /// Unlike learning-package sections, these records also let the header image be set, by section
    /// master id.
    /// </summary>
    Image GetHeaderImage(Guid courseUserSectionMasterId);

    void SetHeaderImage(Guid courseUserSectionMasterId, Image image);

    void Insert(Guid courseUserMasterId, CourseUserSection section);

    void Update(CourseUserSection section);
  }
}
