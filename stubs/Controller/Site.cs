// Stands in for the security controller's HTTP interface: the site that the controller stand-in serves.
using System.Collections.Generic;
using System.IO;
using DorsaRio.Entity;
using Newtonsoft.Json;

namespace Controller
{
    /// <summary>
    /// A site file: the login, the areas, doors, inputs and outputs keyed by id, the users, how long a
    /// session lasts and how long a state poll is held.
    /// </summary>
    public class Site
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public double SessionSeconds { get; set; }

        public int PollMilliseconds { get; set; }

        public Dictionary<string, Area> Areas { get; set; }

        public Dictionary<string, Door> Doors { get; set; }

        public Dictionary<string, Input> Inputs { get; set; }

        public Dictionary<string, Output> Outputs { get; set; }

        public List<UserRecordResponseDTO> Users { get; set; }

        public static Site Load(string path)
        {
            return JsonConvert.DeserializeObject<Site>(File.ReadAllText(path));
        }
    }
}
