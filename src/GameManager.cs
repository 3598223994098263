using UnityEngine;

/// <summary>
/// Saved game state over PlayerPrefs: level, score, power-up counts, the resume state of a level
/// left in the middle, the high score and the end-of-game congratulation.
/// </summary>
public static class GameManager
{
	public static void _set_level(int level)
	{
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.Save();
	}

	public static int _get_level()
	{
		return PlayerPrefs.GetInt("level");
	}

	public static void Set_Current_Score(int score)
	{
		PlayerPrefs.SetInt("current_score", score);
		PlayerPrefs.Save();
	}

	public static int Get_Current_Score()
	{
		return PlayerPrefs.GetInt("current_score");
	}

	// key: num_ice, num_dynamite, num_clock or num_streng.
	public static void _set_num_help(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	public static int _get_num_help(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void Save_Time_and_Gift(int time)
	{
		PlayerPrefs.SetInt("time", time);
		PlayerPrefs.Save();
	}

	public static void Save_Time_and_Gift(int time, int gift)
	{
		PlayerPrefs.SetInt("time", time);
		PlayerPrefs.SetInt("_gift", gift);
		PlayerPrefs.Save();
	}

	// key: "time" or "_gift".
	public static int Load_Time_and_Gift(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void Save_Position_and_Speed(float x, float y, float speed)
	{
		PlayerPrefs.SetFloat("mineral_being_exploited_position_x", x);
		PlayerPrefs.SetFloat("mineral_being_exploited_position_y", y);
		PlayerPrefs.SetFloat("_speed", speed);
		PlayerPrefs.Save();
	}

	// key: "mineral_being_exploited_position_x", "mineral_being_exploited_position_y" or "_speed".
	public static float Load_Position_and_Speed(string key)
	{
		return PlayerPrefs.GetFloat(key);
	}

	public static void Save_vector(int vector)
	{
		PlayerPrefs.SetInt("vector", vector);
		PlayerPrefs.Save();
	}

	public static int Load_vector()
	{
		return PlayerPrefs.GetInt("vector");
	}

	public static void Save_name_mineral(string name)
	{
		PlayerPrefs.SetString("name_mineral", name);
		PlayerPrefs.Save();
	}

	public static string Load_name_mineral()
	{
		return PlayerPrefs.GetString("name_mineral");
	}

	// The names of the objects taken from the map, one after another.
	public static void Set_Destroy_Str(string str)
	{
		PlayerPrefs.SetString("destroy_str", str);
		PlayerPrefs.Save();
	}

	public static string Get_Destroy_Str()
	{
		return PlayerPrefs.GetString("destroy_str");
	}

	public static void SetHightScore(int score)
	{
		PlayerPrefs.SetInt("hight_score", score);
		PlayerPrefs.Save();
	}

	public static int GetHightScore()
	{
		return PlayerPrefs.GetInt("hight_score");
	}

	// 1 once the last level is won.
	public static void SetCongratulation(int value)
	{
		PlayerPrefs.SetInt("congratulation", value);
		PlayerPrefs.Save();
	}

	public static int GetCongratulation()
	{
		return PlayerPrefs.GetInt("congratulation");
	}
}
