/*
 * Caches upgrade levels and the selected weapon from PlayerPrefs in static fields, using -1 as the
 * "not loaded yet" marker so each getter reads its key only on first use. A missing key reads as
 * 0. Reset puts every field back to -1, so the next getter call reads PlayerPrefs again. Until
 * Reset is called, the getters keep returning the cached numbers even if the stored values change.
 */
using UnityEngine;

public class AllStatsManager {
	
	/// <summary>
	/// -1 means not read yet, so a stored value of -1 is read again on every call because the
	/// getter cannot tell it from the marker.
	/// </summary>
	private static int stamina = -1;
	private static int stunts = -1;
	private static int offense = -1;
	private static int defense = -1;
	
	private static int engine = -1;
	private static int nitro = -1;
	private static int handling = -1;
	private static int exhaust = -1;
	private static int tires = -1;
	
	private static int selectedWeapon = -1;
	
	public static void Reset() {
		stamina = -1;
		stunts = -1;
		offense = -1;
		defense = -1;
		
		engine = -1;
		nitro = -1;
		handling = -1;
		exhaust = -1;
		tires = -1;
		
		selectedWeapon = -1;
	}
	
	public static int GetStamina() {
		if (stamina == -1) {
			stamina = PlayerPrefs.GetInt("r_sta", 0);
		}
		
		return stamina;
	}
	
	public static int GetStunts() {
		if (stunts == -1) {
			stunts = PlayerPrefs.GetInt("r_stu", 0);
		}
		
		return stunts;
	}
	
	public static int GetOffense() {
		if (offense == -1) {
			offense = PlayerPrefs.GetInt("r_off", 0);
		}
		
		return offense;
	}
	
	public static int GetDefense() {
		if (defense == -1) {
			defense = PlayerPrefs.GetInt("r_def", 0);
		}
		
		return defense;
	}
	
	public static int GetEngine() {
		if (engine == -1) {
			engine = PlayerPrefs.GetInt("b_eng", 0);
		}
		
		return engine;
	}
	
	
	public static int GetNitro() {
		if (nitro == -1) {
			nitro = PlayerPrefs.GetInt("b_nit", 0);
		}
		
		return nitro;
	}
	
	public static int GetHandling() {
		if (handling == -1) {
			handling = PlayerPrefs.GetInt("b_han", 0);
		}
		
		return handling;
	}
	
	public static int GetExhaust() {
		if (exhaust == -1) {
			exhaust = PlayerPrefs.GetInt("b_exh", 0);
		}
		
		return exhaust;
	}
	
	public static int GetTires() {
		if (tires == -1) {
			tires = PlayerPrefs.GetInt("b_tir", 0);
		}
		
		return tires;
	}
	
	public static int GetSelectedWeapon() {
		if (selectedWeapon == -1) {
			selectedWeapon = PlayerPrefs.GetInt("selectedWeapon", 0);
		}

		return selectedWeapon;
	}
}
