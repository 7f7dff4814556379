namespace RALLARIO
{
    /// <summary>
    /// App settings: the tracking dataset and the content server, this machine by default.
    /// </summary>
    public static class Globals
    {
        public static string DataSetName = "Tarjetas";
        public static string TriviaFile = "Trivia.xml";

        // CONTENT SERVER...
        public static string Server = "ftp://127.0.0.1:2121";
        public static string User = "content";
        public static string Password = "content";
    }
}
