#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 3 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
    
    #line default
    #line hidden
    using Zalrivel.Sitefinity.LMS.Mvc.Models.LMS;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
    using Telerik.Sitefinity.Mvc;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Mvc/Views/Shared/_NavTreePartial.cshtml")]
    public class _Mvc_Views_Shared__NavTreePartial_cshtml : System.Web.Mvc.WebViewPage<Zalrivel.Sitefinity.LMS.Mvc.Models.LMS.CourseNavTreeModel>
    {
        public _Mvc_Views_Shared__NavTreePartial_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"lms-course-nav-tree\"");

WriteLiteral(">\r\n    <ol>\r\n");

            
            #line 5 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
         foreach (var section in Model.NavTree.Children)
        {

            
            #line default
            #line hidden
WriteLiteral("            <li>\r\n                <span");

WriteAttribute("class", Tuple.Create(" class=\"", 225), Tuple.Create("\"", 334)
            
            #line 7 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                           , Tuple.Create(Tuple.Create("", 233), Tuple.Create<System.Object, System.Int32>((section.Location.CourseUserSectionId == Model.CourseUserSectionId) ? "lms-course-nav-active" : "", 233), false)
            );

WriteLiteral(">\r\n");

            
            #line 8 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                     if (section.IsComplete)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 435), Tuple.Create("\"", 698)
            
            #line 10 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                 , Tuple.Create(Tuple.Create("", 442), Tuple.Create<System.Object, System.Int32>(Url.Action("Course", new { courseId = Model.Course.Course.MasterId, courseUserSectionId = section.Location.CourseUserSectionId }), 442), false)
            );

WriteLiteral(">");

            
            #line 10 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                                                                                                                                                      Write(section.Title);

            
            #line default
            #line hidden
WriteLiteral("</a>\r\n");

            
            #line 11 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                    }
                    else
                    {

            
            #line default
            #line hidden
            
            #line 13 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                   Write(section.Title);

            
            #line default
            #line hidden
            
            #line 13 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                       
                    }

            
            #line default
            #line hidden
WriteLiteral("                </span>\r\n                <ol>\r\n");

            
            #line 16 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                     foreach (var subsection in section.Children)
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <li>\r\n                            <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1061), Tuple.Create("\"", 1177)
            
            #line 18 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                           , Tuple.Create(Tuple.Create("", 1069), Tuple.Create<System.Object, System.Int32>((subsection.Location.CourseUserSubsectionId == Model.CourseUserSubsectionId) ? "lms-course-nav-active" : "", 1069), false)
            );

WriteLiteral(">\r\n");

            
            #line 19 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                             if (subsection.IsComplete)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1315), Tuple.Create("\"", 1741)
            
            #line 21 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                , Tuple.Create(Tuple.Create("", 1322), Tuple.Create<System.Object, System.Int32>(Url.Action("Course", new { courseId = Model.Course.Course.MasterId, courseUserSectionId = subsection.Location.CourseUserSectionId, courseUserSubsectionId = subsection.Location.CourseUserSubsectionId }), 1322), false)
            );

WriteLiteral(">\r\n");

WriteLiteral("                                        ");

            
            #line 23 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                   Write(subsection.Title);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                    </a>\r\n");

            
            #line 25 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                            }
                            else
                            {

            
            #line default
            #line hidden
            
            #line 28 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                           Write(subsection.Title);

            
            #line default
            #line hidden
            
            #line 28 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                               
                            }

            
            #line default
            #line hidden
WriteLiteral("                            </span>\r\n                            <ol>\r\n");

            
            #line 31 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                             foreach (var page in subsection.Children)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                    <li>\r\n                                        <span");

WriteAttribute("class", Tuple.Create(" class=\"", 2438), Tuple.Create("\"", 2923)
            
            #line 33 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                                   , Tuple.Create(Tuple.Create("", 2446), Tuple.Create<System.Object, System.Int32>((page.Location.CourseUserContentPageId == Model.CourseUserContentPageId &&
                                                             (page.Location.CourseUserContentPageId.HasValue ||
                                                              (page.Location.CourseUserSubsectionId == Model.CourseUserSubsectionId &&
                                                               Model.IsPracticeTest))) ? "lms-course-nav-active" : "", 2446), false)
            );

WriteLiteral(">\r\n");

            
            #line 35 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                             if (!page.Location.CourseUserContentPageId.HasValue)
                                            {

            
            #line default
            #line hidden
WriteLiteral("                                                <a");

WriteAttribute("href", Tuple.Create(" href=\"", 3094), Tuple.Create("\"", 3810)
            
            #line 37 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                   , Tuple.Create(Tuple.Create("", 3101), Tuple.Create<System.Object, System.Int32>(Url.Action("PracticeTest", new { courseId = Model.Course.Course.MasterId, courseUserSectionId = page.Location.CourseUserSectionId, courseUserSubsectionId = page.Location.CourseUserSubsectionId, practiceTestGroupId = page.Location.CourseUserPracticeTestGroupId, returnUrl = Model.GetReturnUrl() }), 3101), false)
            );

WriteLiteral(">\r\n");

WriteLiteral("                                                    ");

            
            #line 39 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                               Write(page.Title);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                </a>\r\n");

            
            #line 41 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                            }
                                            else if (page.IsComplete)
                                            {

            
            #line default
            #line hidden
WriteLiteral("                                                    <a");

WriteAttribute("href", Tuple.Create(" href=\"", 4266), Tuple.Create("\"", 4907)
            
            #line 43 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                   , Tuple.Create(Tuple.Create("", 4273), Tuple.Create<System.Object, System.Int32>(Url.Action("Course", new { courseId = Model.Course.Course.MasterId, courseUserSectionId = page.Location.CourseUserSectionId, courseUserSubsectionId = page.Location.CourseUserSubsectionId, courseUserContentPageId = page.Location.CourseUserContentPageId }), 4273), false)
            );

WriteLiteral(">\r\n");

WriteLiteral("                                                        ");

            
            #line 45 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                                   Write(page.Title);

            
            #line default
            #line hidden
WriteLiteral("\r\n                                                    </a>\r\n");

            
            #line 47 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                            }
                                            else
                                            {

            
            #line default
            #line hidden
            
            #line 50 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                           Write(page.Title);

            
            #line default
            #line hidden
            
            #line 50 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                                                        
                                            }

            
            #line default
            #line hidden
WriteLiteral("                                        </span>\r\n                                    </li>\r\n");

            
            #line 53 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                            </ol>\r\n                        </li>\r\n");

            
            #line 56 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                </ol>\r\n            </li>\r\n");

            
            #line 59 "..\..\Mvc\Views/Shared/_NavTreePartial.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </ol>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
