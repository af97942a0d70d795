#pragma warning disable 1591

namespace ASP
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Business/Emails/TestCompletedAdmin/Template.cshtml")]
    public class _Business_Emails_TestCompletedAdmin_Template_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Business_Emails_TestCompletedAdmin_Template_cshtml()
        {
        }
        public override void Execute()
        {


WriteLiteral("\r\n    \r\n<p>\r\n");

WriteLiteral("    ");

            
            #line 3 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
Write(Model.User.FirstName);

            
            #line default
            #line hidden
WriteLiteral(" ");


            
            #line 3 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
        Write(Model.User.LastName);

            
            #line default
            #line hidden
WriteLiteral(" has completed the certification test for <b>");


            
            #line 3 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
                                                                   Write(Model.Course.Course.Title);

            
            #line default
            #line hidden
WriteLiteral("</b>\r\n</p>\r\n\r\n<p>\r\n    <b>Status</b>: ");


            
            #line 6 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
             Write(Model.Course.CourseUser.Passed ? "Passed" : "Failed");

            
            #line default
            #line hidden
WriteLiteral("\r\n    <br />\r\n    <b>Percent Required</b>: ");


            
            #line 8 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
                       Write(Model.Course.CourseUser.PassScore);

            
            #line default
            #line hidden
WriteLiteral("%\r\n    <br />\r\n    <b>Percent Achieved</b>: ");


            
            #line 10 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
                        Write(Model.Course.Test.PercentAchieved);

            
            #line default
            #line hidden
WriteLiteral("%\r\n</p>\r\n\r\n");


            
            #line 13 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
 if (!string.IsNullOrWhiteSpace(Model.UrlToCertificateDownload) && Model.Course.CourseUser.Passed)
{

            
            #line default
            #line hidden
WriteLiteral("    <p>\r\n        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 602), Tuple.Create("\"", 674)
            
            #line 16 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
, Tuple.Create(Tuple.Create("", 609), Tuple.Create<System.Object, System.Int32>(Model.UrlProtocol
            
            #line default
            #line hidden
, 609), false)
, Tuple.Create(Tuple.Create("", 627), Tuple.Create("://", 627), true)
            
            #line 16 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
, Tuple.Create(Tuple.Create("", 630), Tuple.Create<System.Object, System.Int32>(Model.Domain
            
            #line default
            #line hidden
, 630), false)
            
            #line 16 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
, Tuple.Create(Tuple.Create("", 643), Tuple.Create<System.Object, System.Int32>(Model.UrlToCertificateDownload
            
            #line default
            #line hidden
, 643), false)
);

WriteLiteral(">Download Certificate</a>\r\n    </p>\r\n");


            
            #line 17 "..\..\Business\Emails\TestCompletedAdmin\Template.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
