/*
 * Finds the test attached to a course through the course's Test relation, returning null when no
 * live, visible course matches the given master id.
 */
using System;
using System.Linq;
using Zalrivel.Sitefinity.LMS.Data.Entities;
using Zalrivel.Sitefinity.LMS.Data.Factories.Interfaces;
using Zalrivel.Sitefinity.LMS.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Interfaces;
using Zalrivel.Sitefinity.Utils.Data.Repositories;
using Telerik.Sitefinity.DynamicModules.Model;
using Telerik.Sitefinity.RelatedData;

namespace Zalrivel.Sitefinity.LMS.Data
{
    public class TestRepository : Repository<Test>, ITestRepository
    {
        private readonly IContentTypes _contentTypes;
        private readonly IFactoryContainer _factories;

        public TestRepository(IContentTypes contentTypes, IDynamicModuleManagerWrapper dynamicModuleManager, IFactoryContainer factories) : base(dynamicModuleManager)
        {
            _contentTypes = contentTypes;
            _factories = factories;
        }

        public override Type Type => _contentTypes.TestType;

        public Test FindByCourseId(Guid courseId)
        {
            // The course is matched on OriginalContentId, so courseId is a master id and only the
            // live, visible version of that course counts.
            var course = DynamicModuleManager.GetDataItems(_contentTypes.CourseType).FirstOrDefault(x => x.Visible && x.Status == Telerik.Sitefinity.GenericContent.Model.ContentLifecycleStatus.Live && x.OriginalContentId == courseId);

            if (course == null)
            {
                return null;
            }

            var tests = course.GetRelatedItems<DynamicContent>("Test").Where(x => x.Visible && x.Status == Telerik.Sitefinity.GenericContent.Model.ContentLifecycleStatus.Live);

            // Related tests are filtered to live and visible ones; if several remain, only the
            // first one BuildList yields is returned, and if none remain the result is null.
            return _factories.TestFactory.BuildList(tests).FirstOrDefault();
        }
    }
}
