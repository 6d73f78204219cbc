namespace MELVANIA.Interface
{
	/// <summary>
	/// Marks a collider that bounces enemy bullets back instead of taking their damage.
	/// </summary>
	public interface IEnemyBulletReflect
	{
	}
}
