// Stand-in for Firebase's dependency check result (Firebase.DependencyStatus).
namespace Firebase
{
    public enum DependencyStatus
    {
        UnavailableOther
    }
}
