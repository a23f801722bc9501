/*
 * Stores one user's data as a plain mutable record: timestamps, identity and contact fields, a
 * PIN, permissions, credential lists, web login settings and a validity window. Every property
 * reads and writes its backing field directly with no checks or derived values. A new instance has
 * null strings and lists, false flags, zero for WhenToCancel and DateTime.MinValue for each date.
 * Its fields match UserRecordResponseDTO name for name and type for type.
 */
using System;
using System.Collections.Generic;

namespace DorsaRio.Entity
{
    public class UserRecord
    {
        /// <summary>
        /// DateTime is a value type, so an unset timestamp reads as DateTime.MinValue, never null.
        /// </summary>
        private DateTime dateTimeCreated;
        private DateTime dateTimeUpdated;
        private string id;
        private string name;
        private string notes;
        private string emailAddress;
        /// <summary>
        /// The plain and encrypted PIN are separate fields; nothing here derives one from the other
        /// or keeps them in step.
        /// </summary>
        private string securityPin;
        private string encryptedSecurityPin;
        private List<Permission> permissions;
        private bool useExtendedUnlockTimes;
        /// <summary>
        /// Credentials and RemoteFobs are List&lt;object&gt;, so they accept any element type and
        /// readers must cast each item.
        /// </summary>
        private List<Object> credentials;
        private List<Object> remoteFobs;
        private string terminalProfile;
        private bool webLoginEnabled;
        private string webLoginUsername;
        /// <summary>
        /// As with the PIN, the plain and encrypted web login passwords are stored independently.
        /// </summary>
        private string webLoginPassword;
        private string encryptedWebLoginPassword;
        private string webPagePermissions;
        private bool permanentCache;
        /// <summary>
        /// EnableExpiry, ValidFrom and ExpireAfter are stored separately; this class never compares
        /// them or checks that ValidFrom comes before ExpireAfter.
        /// </summary>
        private bool enableExpiry;
        private DateTime validFrom;
        private DateTime expireAfter;
        private int whenToCancel;
        private bool userCancelled;
        public UserRecord()
        {
        }
        public DateTime DateTimeCreated { get => dateTimeCreated; set => dateTimeCreated = value; }
        public DateTime DateTimeUpdated { get => dateTimeUpdated; set => dateTimeUpdated = value; }
        public string ID { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public string Notes { get => notes; set => notes = value; }
        public string EmailAddress { get => emailAddress; set => emailAddress = value; }
        public string SecurityPin { get => securityPin; set => securityPin = value; }
        public string EncryptedSecurityPin { get => encryptedSecurityPin; set => encryptedSecurityPin = value; }
        /// <summary>
        /// The getter returns the stored list itself, so adding to or removing from Permissions
        /// changes this record.
        /// </summary>
        public List<Permission> Permissions { get => permissions; set => permissions = value; }
        public bool UseExtendedUnlockTimes { get => useExtendedUnlockTimes; set => useExtendedUnlockTimes = value; }
        public List<object> Credentials { get => credentials; set => credentials = value; }
        public List<object> RemoteFobs { get => remoteFobs; set => remoteFobs = value; }
        public string TerminalProfile { get => terminalProfile; set => terminalProfile = value; }
        public bool WebLoginEnabled { get => webLoginEnabled; set => webLoginEnabled = value; }
        public string WebLoginUsername { get => webLoginUsername; set => webLoginUsername = value; }
        public string WebLoginPassword { get => webLoginPassword; set => webLoginPassword = value; }
        public string EncryptedWebLoginPassword { get => encryptedWebLoginPassword; set => encryptedWebLoginPassword = value; }
        public string WebPagePermissions { get => webPagePermissions; set => webPagePermissions = value; }
        public bool PermanentCache { get => permanentCache; set => permanentCache = value; }
        public bool EnableExpiry { get => enableExpiry; set => enableExpiry = value; }
        public DateTime ValidFrom { get => validFrom; set => validFrom = value; }
        public DateTime ExpireAfter { get => expireAfter; set => expireAfter = value; }
        public int WhenToCancel { get => whenToCancel; set => whenToCancel = value; }
        public bool UserCancelled { get => userCancelled; set => userCancelled = value; }
    }
}
