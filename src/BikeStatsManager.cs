using UnityEngine;

/// <summary>
/// Each upgrade costs one bonus buck and is held as a temporary buff until confirmed; the bucks are
/// taken at once and refunded on reset, enable or disable.
/// </summary>
public class BikeStatsManager : MonoBehaviour {
	
	public int engine = 0;
	public int nitro = 0;
	public int handling = 0;
	public int exhaust = 0;
	public int tires = 0;
	
	/// <summary>
	/// Buffs bought but not yet written to the saved bike stats; tempPoints is the bucks spent on
	/// them.
	/// </summary>
	private int engineTempBuff = 0;
	private int nitroTempBuff = 0;
	private int handlingTempBuff = 0;
	private int exhaustTempBuff = 0;
	private int tiresTempBuff = 0;
	
	private int tempPoints = 0;
	
	public UISlider engineSlider;
	public UISlider nitroSlider;
	public UISlider handlingSlider;
	public UISlider exhaustSlider;
	public UISlider tiresSlider;
	
	/// <summary>
	/// Runs on every enable, so each new rider starts with no pending buffs and any unconfirmed
	/// spend is refunded.
	/// </summary>
	public void OnEnable() {
		// When switching to a new rider, reset the coins
		OnClickReset();
	}
	/// <summary>
	/// Refunding on disable stops unconfirmed buffs from keeping the bucks spent while the panel is
	/// closed.
	/// </summary>
	public void OnDisable() {
		// Reset coins when closing, just incase, so the user doesn't exploit and spend more than they have
		OnClickReset();
	}
	
	public void OnClickReset() {
		
		// Add back the points that were spent
		ACPrefsManager.IncrementBonusBucks(tempPoints);
		
		// Reset the temporary buff accumulators
		engineTempBuff = 0;
		nitroTempBuff = 0;
		handlingTempBuff = 0;
		exhaustTempBuff = 0;
		tiresTempBuff = 0;
		
		// Reset the temporary points accumulator
		tempPoints = 0;
		
		// Update the sliders
		UpdateSliders();
	}
	
	/// <summary>
	/// Saves the buffs into the bike stats, then zeroes tempPoints before the reset so the reset
	/// refunds nothing.
	/// </summary>
	public void OnClickConfirm() {
		
		// Get the current rider
		int curRider = PlayerPrefs.GetInt("selectedRider");
		
		// Get the current bike
		int curBike = 1;
		
		// Add the temp. stat buffs to the stats
		ACPrefsManager.SetBikeStat(curRider, curBike, 1, ACPrefsManager.GetBikeStat(curRider, curBike, 1) + engineTempBuff);
		ACPrefsManager.SetBikeStat(curRider, curBike, 2, ACPrefsManager.GetBikeStat(curRider, curBike, 2) + nitroTempBuff);
		ACPrefsManager.SetBikeStat(curRider, curBike, 3, ACPrefsManager.GetBikeStat(curRider, curBike, 3) + handlingTempBuff);
		ACPrefsManager.SetBikeStat(curRider, curBike, 4, ACPrefsManager.GetBikeStat(curRider, curBike, 4) + exhaustTempBuff);
		ACPrefsManager.SetBikeStat(curRider, curBike, 5, ACPrefsManager.GetBikeStat(curRider, curBike, 5) + tiresTempBuff);
		
		// Reset temp. points counter to start over
		tempPoints = 0;
		
		// Reset
		OnClickReset();
	}
	
	/// <summary>
	/// Buys one engine level if the total stays below 10 and at least one buck is left; otherwise
	/// the click does nothing.
	/// </summary>
	public void OnClickEngine() {
		
		// Get current values for the rider
		int curRider = PlayerPrefs.GetInt("selectedRider");
		int curBike;
		int engineBikeValue;
		
		curBike = 1;
		engineBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 1);
		
		// Temp save new value if it's not going over 10
		if (engine + engineBikeValue + engineTempBuff < 10) {
			// Check if we have points for it
			int price = 1;
			if (price <= ACPrefsManager.GetBonusBucks()) {
				// Increment points accumulator
				tempPoints += price;
				
				// Remove points
				ACPrefsManager.DecrementBonusBucks(price);
				
				// Increment buff
				engineTempBuff++;
				
				// Update the sliders
				UpdateSliders();
			}
		}
	}
	
	/// <summary>
	/// Same rule as engine, for bike stat 2.
	/// </summary>
	public void OnClickNitro() {
		
		// Get current values for the rider
		int curRider = PlayerPrefs.GetInt("selectedRider");
		int curBike;
		int nitroBikeValue;
		
		curBike = 1;
		nitroBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 2);
		
		// Temp save new value if it's not going over 10
		if (nitro + nitroBikeValue + nitroTempBuff < 10) {
			// Check if we have points for it
			int price = 1;
			if (price <= ACPrefsManager.GetBonusBucks()) {
				// Increment points accumulator
				tempPoints += price;
				
				// Remove points
				ACPrefsManager.DecrementBonusBucks(price);
				
				// Increment buff
				nitroTempBuff++;
				
				// Update the sliders
				UpdateSliders();
			}
		}
	}
	
	/// <summary>
	/// Same rule as engine, for bike stat 3.
	/// </summary>
	public void OnClickHandling() {
		
		// Get current values for the rider
		int curRider = PlayerPrefs.GetInt("selectedRider");
		int curBike;
		int handlingBikeValue;
		
		curBike = 1;
		handlingBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 3);
		
		// Temp save new value if it's not going over 10
		if (handling + handlingBikeValue + handlingTempBuff < 10) {
			// Check if we have points for it
			int price = 1;
			if (price <= ACPrefsManager.GetBonusBucks()) {
				// Increment points accumulator
				tempPoints += price;
				
				// Remove points
				ACPrefsManager.DecrementBonusBucks(price);
				
				// Increment buff
				handlingTempBuff++;
				
				// Update the sliders
				UpdateSliders();
			}
		}
	}
	
	/// <summary>
	/// Same rule as engine, for bike stat 4.
	/// </summary>
	public void OnClickExhaust() {
		
		// Get current values for the rider
		int curRider = PlayerPrefs.GetInt("selectedRider");
		int curBike;
		int exhaustBikeValue;
		
		curBike = 1;
		exhaustBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 4);
		
		// Temp save new value if it's not going over 10
		if (exhaust + exhaustBikeValue + exhaustTempBuff < 10) {
			// Check if we have points for it
			int price = 1;
			if (price <= ACPrefsManager.GetBonusBucks()) {
				// Increment points accumulator
				tempPoints += price;
				
				// Remove points
				ACPrefsManager.DecrementBonusBucks(price);
				
				// Increment buff
				exhaustTempBuff++;
				
				// Update the sliders
				UpdateSliders();
			}
		}
	}
	
	/// <summary>
	/// Same rule as engine, for bike stat 5.
	/// </summary>
	public void OnClickTires() {
		
		// Get current values for the rider
		int curRider = PlayerPrefs.GetInt("selectedRider");
		int curBike;
		int tiresBikeValue;
		
		curBike = 1;
		tiresBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 5);
		
		// Temp save new value if it's not going over 10
		if (tires + tiresBikeValue + tiresTempBuff < 10) {
			// Check if we have points for it
			int price = 1;
			if (price <= ACPrefsManager.GetBonusBucks()) {
				// Increment points accumulator
				tempPoints += price;
				
				// Remove points
				ACPrefsManager.DecrementBonusBucks(price);
				
				// Increment buff
				tiresTempBuff++;
				
				// Update the sliders
				UpdateSliders();
			}
		}
	}
	
	/// <summary>
	/// Creates any missing stat as 0 before it is read, then shows each total on a 0 to 1 slider,
	/// for example a total of 7 gives 0.7.
	/// </summary>
	public void UpdateSliders() {
		
		// Get current values
		int curRider = PlayerPrefs.GetInt("selectedRider");
		int curBike;
		
		curBike = 1;
		
		if (!ACPrefsManager.HasBikeStat(curRider, curBike, 1)) {
			ACPrefsManager.SetBikeStat(curRider, curBike, 1, 0);
		}
		
		int engineBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 1);
		engineSlider.sliderValue = ((engine + engineBikeValue + engineTempBuff)/10.0f);
		
		if (!ACPrefsManager.HasBikeStat(curRider, curBike, 2)) {
			ACPrefsManager.SetBikeStat(curRider, curBike, 2, 0);
		}
		
		int nitroBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 2);
		nitroSlider.sliderValue = ((nitro + nitroBikeValue + nitroTempBuff)/10.0f);
		
		if (!ACPrefsManager.HasBikeStat(curRider, curBike, 3)) {
			ACPrefsManager.SetBikeStat(curRider, curBike, 3, 0);
		}
		
		int handlingBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 3);
		handlingSlider.sliderValue = ((handling + handlingBikeValue + handlingTempBuff)/10.0f);
		
		if (!ACPrefsManager.HasBikeStat(curRider, curBike, 4)) {
			ACPrefsManager.SetBikeStat(curRider, curBike, 4, 0);
		}
		
		int exhaustBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 4);
		exhaustSlider.sliderValue = ((exhaust + exhaustBikeValue + exhaustTempBuff)/10.0f);
		
		if (!ACPrefsManager.HasBikeStat(curRider, curBike, 5)) {
			ACPrefsManager.SetBikeStat(curRider, curBike, 5, 0);
		}
		
		int tiresBikeValue = ACPrefsManager.GetBikeStat(curRider, curBike, 5);
		tiresSlider.sliderValue = ((tires + tiresBikeValue + tiresTempBuff)/10.0f);
		
		// Only base plus saved stats are stored here; pending buffs stay out until they are
		// confirmed.
		PlayerPrefs.SetInt("b_eng", engine + engineBikeValue);
		PlayerPrefs.SetInt("b_nit", nitro + nitroBikeValue);
		PlayerPrefs.SetInt("b_han", handling + handlingBikeValue);
		PlayerPrefs.SetInt("b_exh", exhaust + exhaustBikeValue);
		PlayerPrefs.SetInt("b_tir", tires + tiresBikeValue);
	}
	
}
