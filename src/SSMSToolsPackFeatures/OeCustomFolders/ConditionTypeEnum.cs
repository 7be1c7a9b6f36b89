namespace SSMSToolsPackFeatures.OeCustomFolders
{
    /// <summary>
    /// What a folder's condition compares an object's name with (written from its callers: the
    /// form lists the members, a saved condition keeps the member's number). ExecAnotherOEFolder
    /// names an object of another Object Explorer folder by server and path.
    /// </summary>
    internal enum ConditionTypeEnum
    {
        StartsWith,
        EndsWith,
        Contains,
        Equal,
        ExecAnotherOEFolder
    }
}
