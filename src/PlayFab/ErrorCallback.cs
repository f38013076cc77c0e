namespace PlayFab
{
    /// <summary>
    /// Callback invoked when an API call fails.
    /// </summary>
    public delegate void ErrorCallback(PlayFabError error);
}
