namespace RALLARIO
{
    /// <summary>
    /// Information about the card in view.
    /// </summary>
    public static class InfoController
    {
        /// <summary>
        /// Trackable name of the last card detected.
        /// </summary>
        public static string AR_NAME;
    }
}
