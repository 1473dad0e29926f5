
/*
 * Email footer content: free text and an organization name, both null by default.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class EmailFooterSetting
    {
        public string Text { get; set; }
        public string Organization { get; set; }
    }
}
