/// <summary>
/// Picks an EnemyController's kind; Screens tags Enemy4 separately.
/// </summary>
public enum TypeEnemy
{
	Enemy1,
	Enemy2,
	Enemy3,
	Enemy4
}
