namespace Renvozo.Turin.Model
{
    /// <summary>
    /// State of a follower link, stored as an int in Care_Followers.Status.
    /// </summary>
    public enum AssociationState
    {
        Active = 1
    }
}
