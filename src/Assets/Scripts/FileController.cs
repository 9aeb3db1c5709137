/*
 * Persists save objects in PlayerPrefs by binary-serializing them, Base64-encoding the bytes and
 * storing the result as a string under a fixed key per type; loading reverses these steps. Each
 * instance save method calls the generic Save and then PlayerPrefs.Save to write to disk. The load
 * methods return null when the key is absent.
 */
using UnityEngine;
using System;
using System.IO;  
using System.Runtime.Serialization.Formatters.Binary;

public class FileController : MonoBehaviour {

	// オブジェクトをstringに変換してセーブ
	public static bool Save<T>(string prefKey, T serializableObject)  
	{  
		// オブジェクトをシリアライズして保存  
		MemoryStream memoryStream = new MemoryStream();  
		BinaryFormatter binaryFormatter = new BinaryFormatter();  
		binaryFormatter.Serialize(memoryStream, serializableObject);  
		// Base64 turns the raw bytes into text, since PlayerPrefs stores strings.
		string base64String = Convert.ToBase64String(memoryStream.ToArray());  

		// Only PlayerPrefsException is caught here, so a serialization failure above still throws.
		try  
		{  
			PlayerPrefs.SetString(prefKey, base64String);  
		}
		catch (PlayerPrefsException) {  
			// エラーなら中断
			return false;
		}  
		
		return true;  
	}  
	
	public static T Load<T>(string prefKey)  
	{  
		// An absent key yields default(T), which is null for the save classes, rather than an
		// exception.
		if (!PlayerPrefs.HasKey(prefKey)) {  
			// 存在しなければdefault(T) nullとか0とか  
			return default(T);  
		}  
		
		BinaryFormatter binaryFormatter = new BinaryFormatter();  
		// データをstringでロードする  
		string base64String = PlayerPrefs.GetString(prefKey);  
		MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64String));  
		// The cast throws if the stored bytes hold a type other than T.
		T serializedObject = (T)binaryFormatter.Deserialize(memoryStream);  
		
		return serializedObject;  
	} 

	public void save(SaveData data) {
		Save("PocketGirl",data);
		PlayerPrefs.Save();
	}

	public void saveMemory(SaveMemoryData data) {
		Save("PocketGirlMemory",data);
		PlayerPrefs.Save();
	}

	public void saveAdvParty(SaveAdvPartyData data) {
		Save("PocketGirlAdvParty",data);
		PlayerPrefs.Save();
	}

	public void saveSystem(SaveSystemData data) {
		Save("PocketGirlSystem",data);
		PlayerPrefs.Save();
	}

	public void saveCrystal(SaveCrystalData data) {
		Save("PocketGirlCrystal",data);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Returns null when no game save exists yet.
	/// </summary>
	public SaveData load() {
		SaveData data = Load<SaveData>("PocketGirl");
		if(data != null) {
			return data;
		}
		return null; 
	}

	public SaveMemoryData loadMemory() {
		SaveMemoryData data = Load<SaveMemoryData>("PocketGirlMemory");
		if(data != null) {
			return data;
		}
		return null; 
	}
	
	public SaveAdvPartyData loadAdvParty() {
		SaveAdvPartyData data =Load<SaveAdvPartyData>("PocketGirlAdvParty");
		if(data != null) {
			return data;
		}
		return null; 
	}

	public SaveSystemData loadSystem() {
		SaveSystemData data =Load<SaveSystemData>("PocketGirlSystem");
		if(data != null) {
			return data;
		}
		return null; 
	}

	public SaveCrystalData loadCrystal() {
		SaveCrystalData data =Load<SaveCrystalData>("PocketGirlCrystal");
		if(data != null) {
			return data;
		}
		return null; 
	}

}
