namespace TEMPerV21
{
    /// <summary>
    /// Flags shared across the program's windows.
    /// </summary>
    public static class GlobalV
    {
        public static class EmailFlag
        {
            public static bool EmailAlarmSentFlag;
            public static bool EmailIntervalSendFlag;
        }
    }
}
