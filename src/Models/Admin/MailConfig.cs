namespace Models.Admin
{
    /// <summary>
    /// Mail settings from the destination ConfigParameter table, as text.
    /// </summary>
    public class MailConfig
    {
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string FromAddress { get; set; }
        public string Password { get; set; }
        public string Port { get; set; }
        public string DisplayName { get; set; }
        public string IsEnableSSL { get; set; }
    }
}
