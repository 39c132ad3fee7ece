/// <summary>
/// An icon on the information board. SwipeScrollBar finds it under a tap and asks it to show its
/// figures on the board.
/// </summary>
public interface InFormationInterface
{
    void DisplayInfomation();
}
