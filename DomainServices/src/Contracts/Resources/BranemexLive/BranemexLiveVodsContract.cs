/*
 * One recorded video entry: id, file name and full path, source id, start time with offset,
 * display name, agent name and thumbnail string.
 */
namespace Contracts.Resources.BranemexLive
{
    public class BranemexLiveVodsContract
    {
        public Guid Id { get; set; }

        public string FileName { get; set; }

        public string FullPath { get; set; }

        public string VideoSourceId { get; set; }

        public DateTimeOffset StartedAt { get; set; }

        public string Name { get; set; }

        public string AgentName { get; set; }

        public string Thumbnail { get; set; }
    }
}
