/*
 * Stores int, float and string values in PlayerPrefs along with a checksum, and on reading returns
 * a default when the checksum does not match. Each saved key writes four entries: the value,
 * key_checksum, key_used_key (the index of the key string used) and key_type. Readers rebuild the
 * checksum from the stored value with the recorded key and type and compare it.
 */
using UnityEngine;
using System;

public class EncryptedPlayerPrefs{
	
	public static string[] keys;


	/// <summary>
	/// Static field initializer that fills keys when the class is first used.
	/// </summary>
	public static bool keysInitialized = InitializeKeys();

	public static bool InitializeKeys(){
		keys = new string[5];
		keys[0] = "PLACEHOLDER_KEY_0";
		keys[1] = "PLACEHOLDER_KEY_1";
		keys[2] = "PLACEHOLDER_KEY_2";
		keys[3] = "PLACEHOLDER_KEY_3";
		keys[4] = "PLACEHOLDER_KEY_4";
		return true;
	}

	/// <summary>
	/// Empty; MenuManager calls it during Awake.
	/// </summary>
	public static void Init(){}
	
	public static string SimpleEncrypt(string s){
		
		string ret = string.Empty;
		
		// Only the first 15 characters of the input take part, so anything after them does not
		// change the result.
		for(int i = 0 ; i < Mathf.Min(15, s.Length) ; i++ ){
			char c = s[i];
			// Each character becomes 58*c + 358, then 122 is subtracted until the value is at most
			// 122, and 48 is added if it is below 48, keeping every output in 48..122. For 'A'
			// (65): 4128 minus 33*122 leaves 102.
			int newValue = c + 358 + c * 57;
			while (newValue > 122){
				newValue -= 122;
			}
			while (newValue < 48){
				newValue += 48;
			}
			ret += (char) newValue;
		}
		
		return ret;
	}
	
	public static void SaveEncryption(string key, string type, string value){
		// A key string is picked at random for each save, and its index is stored so
		// CheckEncryption can rebuild the same checksum.
		int keyIndex = (int) Mathf.Floor(UnityEngine.Random.value * keys.Length);
		string genKey = keys[keyIndex];
		string checksum = SimpleEncrypt( type + genKey + value );
		PlayerPrefs.SetString( key + "_checksum" , checksum);
		PlayerPrefs.SetInt( key + "_used_key" , keyIndex);
		PlayerPrefs.SetString(key + "_type", type);
	}
	
	public static bool CheckEncryption(string key, string type, string value ){
		// GetInt returns 0 when key_used_key is absent, so the first key string is used in that
		// case.
		int usedKey = PlayerPrefs.GetInt(key + "_used_key");
		string genKey = keys[usedKey];
		string checksum = SimpleEncrypt( type + genKey + value );
		// A key that was never saved through this class has no checksum and fails the check.
		if(!PlayerPrefs.HasKey(key+"_checksum"))return false;
		string savedChecksum = PlayerPrefs.GetString(key + "_checksum");
		return savedChecksum == checksum;
	}
	
	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt(key, value);
		SaveEncryption(key, "int", value.ToString());
	}
	
	public static void SetFloat(string key, float value){
		PlayerPrefs.SetFloat(key, value);
		// Floats are checked as their value times 1000, rounded down, so 1.2345 is checked as
		// 1234.
		SaveEncryption(key, "float", Mathf.Floor(value * 1000f).ToString() );
	}
	
	public static void SetString(string key, string value){
		PlayerPrefs.SetString(key, value);
		SaveEncryption(key, "string", value);
	}
	
	public static int GetInt(string key){
		return GetInt(key, 0);
	}

	public static float GetFloat(string key){
		return GetFloat(key, 0f);
	}

	public static string GetString(string key){
		return GetString(key, string.Empty);
	}
	
	public static int GetInt(string key, int defaultValue){
		int value = PlayerPrefs.GetInt(key);
		if(!CheckEncryption(key, "int", value.ToString())){
			return defaultValue;
		}
		else return value;
	}
	
	public static float GetFloat(string key, float defaultValue){
		float value = PlayerPrefs.GetFloat(key);
		if(!CheckEncryption(key, "float", Mathf.Floor(value * 1000f).ToString() )){
			return defaultValue;
		}
		else return value;		
	}
	
	public static string GetString(string key, string defaultValue){
		string value = PlayerPrefs.GetString(key);
		if(!CheckEncryption(key, "string", value )){
			return defaultValue;
		}
		else return value;
	}
	
	/// <summary>
	/// Rebuilds the same text form the setters used for each stored type; an unknown type gives an
	/// empty string.
	/// </summary>
	private static string getValue(string key, string type){
		if (type == "string"){
			return PlayerPrefs.GetString(key);	
		}else if (type == "int"){
			int value = PlayerPrefs.GetInt(key);
			return value.ToString();
		}else if (type == "float"){
			float value = PlayerPrefs.GetFloat(key);
			return Mathf.Floor(value * 1000f).ToString();
		}
		return string.Empty;
	}
	
	public static bool HasKey(string key){
		if(!PlayerPrefs.HasKey(key))return false;
		// The type recorded at save time decides how the raw value is read back for the check.
		string type = PlayerPrefs.GetString(key + "_type");
		string value = getValue(key, type);
		if(!CheckEncryption(key, type, value))return false;
		return true;
	}
	
	public static void DeleteKey(string key){
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.DeleteKey(key + "_checksum");
		PlayerPrefs.DeleteKey(key + "_used_key");	
		PlayerPrefs.DeleteKey(key + "_type");	
	}
}
