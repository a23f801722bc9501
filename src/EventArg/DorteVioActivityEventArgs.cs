/*
 * Carries activity event data to handlers: an id, an identifier string and a list of
 * ActivityProgressMessage entries. Messages stays null unless the publisher assigns a list.
 */
using DorsaRio.Entity;
using System;
using System.Collections.Generic;

namespace DorsaRio.EventArg
{
    public class DorteVioActivityEventArgs : EventArgs
    {
        private string id;
        private string unityIdentifier;
        private List<ActivityProgressMessage> messages;
        public DorteVioActivityEventArgs() { }
        public string ID { get => id; set => id = value; }
        public string UnityIdentifier { get => unityIdentifier; set => unityIdentifier = value; }
        public List<ActivityProgressMessage> Messages { get => messages; set => messages = value; }
    }
}
