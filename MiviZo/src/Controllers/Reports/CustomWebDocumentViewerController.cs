/*
 * Subclasses the DevExpress ASP.NET Core document viewer controller and adds nothing, so requests
 * are handled by the base controller.
 */
using DevExpress.AspNetCore.Reporting.WebDocumentViewer.Native.Services;
using Microsoft.AspNetCore.Mvc;
using DevExpress.AspNetCore.Reporting.WebDocumentViewer;

namespace MiviZo.Controllers.Reports
{
    public class CustomWebDocumentViewerController : WebDocumentViewerController
    {
        /// <summary>
        /// The injected viewer service goes straight to the base constructor.
        /// </summary>
        public CustomWebDocumentViewerController(IWebDocumentViewerMvcControllerService controllerService) : base(controllerService)
        {
        }
    }
}
