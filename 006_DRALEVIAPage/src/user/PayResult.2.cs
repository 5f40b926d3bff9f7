namespace DRALEVIA.Page.user
{
    public enum PayResult
    {
       Success,
       PalSuccess,
       OrderError 
    }
}
