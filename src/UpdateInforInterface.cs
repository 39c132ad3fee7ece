/// <summary>
/// A firecracker that re-reads its damage and range from its saved upgrade level.
/// </summary>
public interface UpdateInforInterface
{
    void InforUpdate();
}
