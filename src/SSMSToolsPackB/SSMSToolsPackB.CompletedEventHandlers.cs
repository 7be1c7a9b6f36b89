namespace SSMSToolsPackB
{
    // The completion events of the web service client.
    public delegate void VersionCompletedEventHandler(object sender, VersionCompletedEventArgs e);

    public delegate void JaviNapakoCompletedEventHandler(object sender, JaviNapakoCompletedEventArgs e);

    public delegate void FeedbackCompletedEventHandler(object sender, FeedbackCompletedEventArgs e);
}
