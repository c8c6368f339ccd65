/*
 * Static fields kept for the program's lifetime, holding score, coins, lives (starting at 6),
 * current and next level, and mode flags. Nothing here resets them.
 */
using UnityEngine;

public class GameContex
{
	public static int numScore = 0;

	public static int numCoin = 0;

	public static int numLifes = 6;

	public static int curLevel = 1;

	public static int nextLevel = 2;

	public static bool isSupperMario = false;

	public static bool admodShowReadyScene = true;

	public static bool isShooting = false;

	public static bool isShield = false;
}
