/// <summary>
/// Holds directions and item kinds; Program casts 0–3 to Items, so order matters.
/// </summary>
public static class Enums {
	public enum Dir { Left, Right }
	public enum Items { Bullet, Heal1, Heal2, Heal3 }
}
