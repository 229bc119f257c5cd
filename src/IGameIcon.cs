/// <summary>
/// Contract for objects that set their icon through a supplied UIItemManager.
/// </summary>
public interface IGameIcon
{
	void SetIcon(UIItemManager _ui);
}
