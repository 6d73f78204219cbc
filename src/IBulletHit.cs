/// <summary>
/// Contract for objects that react to a bullet hit, with no damage amount.
/// </summary>
public interface IBulletHit
{
	void BulletHit();
}
