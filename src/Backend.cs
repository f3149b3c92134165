/*
 * Holds the signed-in player and their friends as User records, each with a Parse object of
 * per-level results, and compares those results to build leaderboards. The two CheckUpdate methods
 * merge local progress from PlayerProgression into the player's game data. They write an entry
 * only when it beats the cached value. GetTopTimes and GetTopEndlessScores then read the same
 * keys, built by EncodeLevel and EncodeEndless, from the player and every friend. UploadUserInfo
 * reads the Android device id and upserts a UserInfo row matched by FBId or device id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Parse;

public class Backend : MonoBehaviour {
	private static Backend _instance;

	/// <summary>
	/// Comma-separated lists; the picture fields ask for an 80 by 80 image.
	/// </summary>
	public string permissions = "public_profile,user_friends,email";
	public string ownFields = "id,first_name,gender,birthday,email,picture.width(80).height(80)";
	public string friendFields = "installed,id,first_name,picture.width(80).height(80)";
	
	public User player = new User();
	public List<User> friends = new List<User>();

	public class User
	{
		public string FBId;
		public string name;
		public string email;
		public string gender;
		public string birthday;
		public Texture2D picture;
		public ParseObject gameData;
	}

	/// <summary>
	/// Falls back to a scene search when no Awake has stored an instance yet, so it returns null if
	/// no Backend exists in the scene.
	/// </summary>
	public static Backend instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = (Backend)FindObjectOfType(typeof(Backend));
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// The first Backend to wake becomes the instance and survives scene loads; any later copy
	/// destroys its whole GameObject at once.
	/// </summary>
	void Awake(){
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (gameObject); 
		} else {
			DestroyImmediate(gameObject);
		}
	}

	/// <summary>
	/// Episode and checkpoint are 1-based and index PlayerProgression directly. Lower times are
	/// better. A missing entry counts as 1e9, so any positive best time is stored. An existing
	/// entry is replaced only when the new time is more than 0.001 smaller: cached 12.5 against
	/// 12.4995 gives -0.0005, and nothing changes. Returns whether the game data was modified;
	/// nothing is saved here.
	/// </summary>
	private bool CheckUpdateLevelEntry(int episode, int checkpoint) {
		bool changed = false;
		var cp = PlayerProgression.Episodes[episode - 1].Checkpoints[checkpoint - 1];
		if (cp.BestTime > 0) {
			var entry = EncodeLevel(episode, checkpoint);
			var cachedTime = player.gameData.ContainsKey(entry) ? player.gameData.Get<float>(entry) : 1000000000f;
			if (cp.BestTime - cachedTime < -0.001f) {
				changed = true;
				player.gameData[entry] = cp.BestTime;
			}
		}
		return changed;
	}

	/// <summary>
	/// Higher scores win; a missing entry counts as 0.001, so any positive score is stored the
	/// first time.
	/// </summary>
	private bool CheckUpdateEndlessEntry(int episode) {
		bool changed = false;
		var score = PlayerProgression.Episodes[episode - 1].EndlessScore;
		if (score > 0) {
			var entry = EncodeEndless(episode);
			var cachedScore = player.gameData.ContainsKey(entry) ? player.gameData.Get<float>(entry) : 0.001f;
			if (score > cachedScore) {
				changed = true;
				player.gameData[entry] = score;
			}
		}
		return changed;
	}
	
	/// <summary>
	/// Key for a checkpoint time, e.g. episode 2, checkpoint 3 gives "e2_c3".
	/// </summary>
	public static string EncodeLevel(int episode, int checkpoint)
	{
		return string.Format("e{0}_c{1}", episode, checkpoint);
	}
	
	/// <summary>
	/// Key for an endless score, e.g. episode 4 gives "e4_endless".
	/// </summary>
	public static string EncodeEndless(int episode)
	{
		return string.Format("e{0}_endless", episode);
	}
	
	public class TopTime : IComparable<TopTime> {
		public User user;
		public float time;

		/// <summary>
		/// A null other sorts before every entry; otherwise ascending by time, so the fastest comes
		/// first after List.Sort.
		/// </summary>
		public int CompareTo(TopTime other) {
			if (other == null) { return 1; }
			return time.CompareTo(other.time);
		}
	}
	
	public class EndlessScore : IComparable<EndlessScore> {
		public User user;
		public float score;
		
		public int CompareTo(EndlessScore other) {
			if (other == null) { return 1; }
			return score.CompareTo(other.score);
		}
	}
	
	/// <summary>
	/// Collects the player first, then each friend in list order, and sorts fastest first. Anyone
	/// without game data or without this key is skipped.
	/// </summary>
	public List<TopTime> GetTopTimes(int episode, int checkpoint)
	{
		var list = new List<TopTime>();
		var entry = EncodeLevel(episode, checkpoint);
		var time = GetTopTime(player, entry);
		if (time != null) list.Add(time);
		for (int i = 0; i < friends.Count; ++i)
		{
			time = GetTopTime(friends[i], entry);
			if (time != null) list.Add(time);
		}
		list.Sort();
		return list;
	}
	
	public List<EndlessScore> GetTopEndlessScores(int episode)
	{
		var list = new List<EndlessScore>();
		var entry = EncodeEndless(episode);
		var score = GetTopEndlessScore(player, entry);
		if (score != null) list.Add(score);
		for (int i = 0; i < friends.Count; ++i)
		{
			score = GetTopEndlessScore(friends[i], entry);
			if (score != null) list.Add(score);
		}
		list.Sort();
		// Sort is ascending, so reversing puts the highest score first.
		list.Reverse();
		return list;
	}
	
	TopTime GetTopTime(User user, string levelEntry)
	{
		if (user.gameData != null && user.gameData.ContainsKey(levelEntry)) {
			return new TopTime { user = user, time = user.gameData.Get<float>(levelEntry) };
		}
		return null;
	}
	
	EndlessScore GetTopEndlessScore(User user, string levelEntry)
	{
		if (user.gameData != null && user.gameData.ContainsKey(levelEntry)) {
			return new EndlessScore { user = user, score = user.gameData.Get<float>(levelEntry) };
		}
		return null;
	}

	/// <summary>
	/// Any failure reading the Android id is only logged; deviceId stays null and the whole upload
	/// is skipped.
	/// </summary>
	private void UploadUserInfo() {
		string deviceKey = null;
		string deviceId = null;

		deviceKey = "id_androidId";
		try {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
			deviceId = secure.CallStatic<string>("getString", contentResolver, "android_id");
		} catch (Exception ex) {
			Debug.LogError("Failed to fetch Android id. Error: " + ex);
		}
		
		if (!string.IsNullOrEmpty(deviceKey) && !string.IsNullOrEmpty(deviceId)) {
			Debug.Log("Fetching user info");
			var facebookIdQuery = ParseObject.GetQuery("UserInfo")
				.WhereEqualTo("FBId", player.FBId);
			var deviceIdQuery = ParseObject.GetQuery("UserInfo")
				.WhereEqualTo(deviceKey, deviceId);
			// Takes the first row matching either FBId or device id, or creates a new UserInfo
			// object if none matches. In both cases every profile field is overwritten with the
			// current player values before saving.
			ParseObject.GetQuery("UserInfo")
				.Or(new[] { facebookIdQuery, deviceIdQuery })
					.FirstOrDefaultAsync()
						.ContinueWith(t =>
						{
							if (!t.IsCanceled && !t.IsFaulted) {
								Debug.Log("Fetched user info. Existing: " + (t.Result != null));
								var userInfo = t.Result != null ? t.Result : new ParseObject("UserInfo");
								userInfo[deviceKey] = deviceId;
								userInfo["FBId"] = player.FBId;
								userInfo["name"] = player.name;
								userInfo["email"] = player.email;
								userInfo["gender"] = player.gender;
								userInfo["birthday"] = player.birthday;
								Debug.Log("Updating user info");
								userInfo.SaveAsync().ContinueWith(u => {
									if (!u.IsCanceled && !u.IsFaulted) {
										Debug.Log("User info updated");
									} else {
										Debug.LogError("Failed to update user info. Error: " + u.Exception);
									}
								});
							} else {
								Debug.LogError("Failed to fetch user info. Error: " + t.Exception);
							}
						});
		}
	}
}
