namespace OBROTRA.BusinessObjects.Case.Enumerations
{
    /// <summary>
    /// Case status of a responsible (KLCaseEpisodeEntity.IDKLCaseStatus); pre-litigation is 2.
    /// </summary>
    public enum objKLCaseStatus
    {
        Litigation = 1
    }
}
