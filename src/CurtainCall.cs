/*
 * Startup screen that fades its GUI in, signs the local user in through Unity's Social API, then
 * fades out and loads the Title scene. waitForGoogle polls until the user has an id or the
 * authentication callback sets googleAuthenticatedFailed. On failure, OnGUI offers Yes, which
 * loads Title anyway, and No, which clears the flag and starts a new wait. The fade coroutines
 * write alpha, which tints all OnGUI drawing. When password is true, Update and OnGUI instead run
 * a nine-digit keypad.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CurtainCall : MonoBehaviour
{
		public GUISkin skin;
		private readonly bool password;
		private readonly string correctPass;
		private readonly bool permanentSave;
		private string pass;
		private float alpha;
		private double time;
		private bool started;
		private int marks;
		static private bool firstTime;
		public AudioClip cursor;
		static private bool debug;
		public const bool googleServices = true;
		static private bool googleAuthenticated;
		/// <summary>
		/// Set by authentication on failure and cleared by the No button. The wait loop in
		/// waitForGoogle ends once it is true.
		/// </summary>
		static public bool googleAuthenticatedFailed;

		public CurtainCall ()
		{
		correctPass = "000000000";
		permanentSave = true;
		}

		public void Start ()
		{
		print(Social.localUser.id);
		// DeleteAll wipes FirstTime as well, so a run that clears the save is treated as a first
		// run.
		if (!permanentSave)
			clearSave ();
		// FirstTime is 0 only before the first run, and later runs store 2. A value of 1, which
		// OnGUI checks, therefore marks the first run's session.
		if (PlayerPrefs.GetInt ("FirstTime", 0) == 0) {
			PlayerPrefs.SetInt ("FirstTime", 1);
			firstTime = true;
		} else {
			PlayerPrefs.SetInt ("FirstTime", 2);
			firstTime = false;
		}
		marks = 1;
		StartCoroutine (updateMarksAnimation ());
		StartCoroutine (fadeIn (0.3f));
		if (password) {
			alpha = 0;
			time = 0;
			started = false;
			pass = string.Empty;
		} else {
						StartCoroutine (waitForGoogle ());
				}
		}

	/// <summary>
	/// Waits until the local user has an id, so the fade and the Title load happen only after
	/// sign-in. A failed sign-in ends the wait; choosing No starts a new one.
	/// </summary>
	public IEnumerator waitForGoogle ()
	{
		yield return new WaitForSeconds (0.2f);
		Social.Active.localUser.Authenticate (authentication);
		while (string.IsNullOrEmpty(Social.localUser.id) && !googleAuthenticatedFailed)
						yield return null;
		if (googleAuthenticatedFailed)
			yield break;
		print(Social.localUser.id);
		StartCoroutine (fadeOut (1));
		StartCoroutine (waitAndLoad (1f, "Title"));
	}

	public IEnumerator updateMarksAnimation ()
	{
		while (true) {
			yield return new WaitForSeconds (0.4f);
			// Steps every 0.4 seconds through 1, 2 … 6, 0, 1, which gives the dot count shown
			// after the waiting label.
			if (marks == 6)
				marks = 0;
			else
				marks++;
		}
	}

	public string getMarks ()
	{
		string mark = string.Empty;
		for (int i = 0; i < marks; ++i)
						mark += ".";
		return mark;
	}


		public void authentication (bool succes)
		{
		if (succes) {
						googleAuthenticated = true;
						print ("Loggato con: " + Social.localUser.userName + " ID: " + Social.localUser.id + " Minorenne: " + Social.localUser.underage);
						// On success, achievements already earned in saved progress are reported
						// again.
						AchievementManager.achievementFirstUpdate ();
				} else {
						googleAuthenticatedFailed = true;
						print ("Non loggato");
				}
		}

		public IEnumerator fadeIn (float speed)
		{
		// alpha rises by speed times deltaTime each step, so at speed 0.3 the fade takes about 3.3
		// seconds. The last assignment sets it to exactly 1.
		for (float i = 0.0f; i < 1; i += Time.deltaTime * speed) {
			alpha = i;
			yield return new WaitForSeconds(0.001f);
		}
		alpha = 1;
		}

		public IEnumerator fadeOut (float speed)
		{
		for (float i = 1; i > 0; i -= Time.deltaTime*speed)	{
			alpha = i;
			yield return new WaitForSeconds(0.001f);
		}
		alpha = 0;
		}

		public void Update ()
		{
		if (!password)
			return;
		// A nine-press entry is compared once, and a wrong entry is cleared.
		if (pass.Length == 9) {
			if (pass == correctPass) {	
				StartCoroutine (fadeOut (1));
				StartCoroutine (waitAndLoad (3f, "Title"));
			} else {
				pass = string.Empty;
				time = 0;
				started = false;
			}
		} else if (pass.Length > 0) {
			// The first press starts a three-second window, and when the window runs out the
			// partial entry is cleared.
			if (!started) {
				started = true;
				time = 3;
			} else {
				if (time > 0)
					time -= Time.deltaTime / Time.timeScale;
				else if (time <= 0) {
					time = 0;
					started = false;
					pass = string.Empty;
				}
			}
		}
		}

	public IEnumerator waitAndLoad (float wait, string level)
	{
		yield return new WaitForSeconds(wait);
		Application.LoadLevel(level);
	}

		public void clearSave ()
		{
				PlayerPrefs.DeleteAll ();
		}

		public void OnGUI ()
		{
		GUI.skin = skin;
			
		if (isDebug () && PlayerPrefs.GetInt ("FirstTime") == 1)
			GUILayout.Label ("Gioco avviato per la prima volta");
		if (isDebug () && !permanentSave)
			GUILayout.Label ("Dati salvati verranno cancellati");

		// Font size is 5 percent of screen width, for example 54 on a screen 1080 pixels wide.
		GUI.skin.label.fontSize = (int)(Screen.width * 0.05f);

		// alpha is applied to GUI.color, so every label and button drawn below fades with it.
		Color textColor = GUI.color;
		textColor.a = alpha;
		GUI.color = textColor;
		
		// The else-if condition is just the negation, so exactly one of the two messages is drawn.
		if (googleAuthenticatedFailed) {
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height / 2.5f), "Google play authentication failed\nDo you want to play without google play services?");
			if (GUI.Button(new Rect(Screen.width / 5, Screen.height / 1.7f, Screen.width / 4, Screen.height / 6), "Yes"))
			{
				playCursor();
				StartCoroutine (fadeOut(1));
				StartCoroutine (waitAndLoad(1F, "Title"));
			}
			if (GUI.Button(new Rect(Screen.width / 5 + Screen.width / 3, Screen.height / 1.7f, Screen.width / 4, Screen.height / 6), "No"))
			{
				playCursor();
				googleAuthenticatedFailed = false;
				StartCoroutine(waitForGoogle());
			}
		} else if (!googleAuthenticatedFailed) {
			GUI.Label(new Rect(0, Screen.height / 1.5f, Screen.width, Screen.height / 2.5f), "Waiting for google play authentication" + (getMarks()));
		}
		if (password) {
				GUILayout.Label (PlayerPrefs.GetInt ("FirstTime") + " " + pass + " " + time);
				int counter = 1;
				// A 3 by 3 grid of buttons numbered 1 to 9 row by row; each press appends its
				// digit to pass.
				for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) {
						if (GUI.Button (new Rect ((Screen.width / 3) * j, (Screen.height / 3) * i, Screen.width / 3, Screen.height / 3), "" + counter))
								pass += counter;
						++counter;
				}
		}
		}

		public void playCursor ()
		{
		AudioSource.PlayClipAtPoint(cursor, new Vector3(0, 0, 0), 0.3f);
		}

		static public bool isDebug ()
		{
		return debug;
		}

		static public bool isFirstTime ()
		{
		return firstTime;	
		}
}
