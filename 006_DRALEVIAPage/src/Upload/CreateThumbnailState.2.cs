/*
 * Declares four named result states: DimensionError, DimensionSmall, Succeed and NotFound.
 */
namespace DRALEVIA.Page.Upload
{
    public enum CreateThumbnailState
    {
        DimensionError,
        DimensionSmall,
        Succeed,
        NotFound
    }
}
