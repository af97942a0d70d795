namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Business/Emails/TestCompletedUser/Template.cshtml")]
    public class _Business_Emails_TestCompletedUser_Template_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {

        #line hidden
        public _Business_Emails_TestCompletedUser_Template_cshtml()
        {
        }

        public override void Execute()
        {


            WriteLiteral("\r\n    \r\n<p>\r\n    Dear: ");

            
            #line 7 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
      Write(Model.User.FirstName);

            
            #line default
            #line hidden
WriteLiteral(" ");

            
            #line 7 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
                                Write(Model.User.LastName);

            
            #line default
            #line hidden
WriteLiteral(",\r\n</p>\r\n\r\n<p>\r\n    Congratulations! You have passed the Public Safety Dispatcher Call Training" +
": Basic Medical Concepts Course APP.\r\n</p>\r\n\r\n<p>\r\n    Please print and save " +
"your certificate for verification of course completion.\r\n</p>\r\n\r\n<p>\r\n    Your" +
" certificate was also forwarded to your Supervisor’s email address you provided" +
" during your profile registration.\r\n</p>\r\n\r\n<p>\r\n    Congratulations again on s" +
"uccessfully completing the course!\r\n</p>\r\n\r\n");

            
            #line 30 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
 if (!String.IsNullOrWhiteSpace(Model.UrlToCertificateDownload) && Model.Course.CourseUser.Passed)
{

            
            #line default
            #line hidden
WriteLiteral("    <p>\r\n        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 729), Tuple.Create("\"", 801)
            
            #line 32 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
       , Tuple.Create(Tuple.Create("", 736), Tuple.Create<System.Object, System.Int32>(Model.UrlProtocol
            
            #line default
            #line hidden
, 736), false)
, Tuple.Create(Tuple.Create("", 754), Tuple.Create("://", 754), true)
, Tuple.Create(Tuple.Create("", 757), Tuple.Create<System.Object, System.Int32>(Model.Domain
            
            #line 32 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
                   , 757), false)
, Tuple.Create(Tuple.Create("", 770), Tuple.Create<System.Object, System.Int32>(Model.UrlToCertificateDownload
            
            #line 32 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
                                                         , 770), false)
);

WriteLiteral(">Download Certificate</a>\r\n    </p>\r\n");

            
            #line 34 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<p>\r\n    Sincerely,\r\n</p>\r\n<br />\r\n<p>\r\n    The Management Team ");

            
            #line 41 "..\..\Business\Emails\TestCompletedUser\Template.cshtml"
                  Write("@");

            
            #line default
            #line hidden
WriteLiteral("\r\n    <br />\r\n    <a");

WriteLiteral(" href=\"http://coursesite.example\"");

WriteLiteral(">http://coursesite.example</a>\r\n    <br />\r\n    <a");

WriteLiteral(" href=\"mailto:ops@coursesite.example\"");

WriteLiteral(">ops@coursesite.example</a>\r\n</p>\r\n");

        }
    }
}
#pragma warning restore 1591
