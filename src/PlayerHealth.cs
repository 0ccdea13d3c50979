/// <summary>
/// Keeps player health clamped to 0..maxHealth with a matching half-screen bar length, and
/// regenerates it after a delay: RegenTimer counts timer down one second at a time, then has
/// HealthRegen add hitpoints every second until health is full. The hit counter gates the
/// countdown, which only runs while hit is 1.
/// </summary>
[System.Serializable]
public class PlayerHealth : UnityEngine.MonoBehaviour
{
	[System.NonSerialized]
	public static string enemy;

	public int maxHealth = 100;

	public int curHealth = 100;

	public float healthBarLength;

	public float timer = 5.0F;

	/// <summary>
	/// Initial timer value, saved in Start so RegenTimer can restore the countdown.
	/// </summary>
	private float maxTimer;

	public int hit = 0;

	public int hitpoints = 10;

	public bool hit2 = false;

	private bool wait = false;

	public UnityEngine.AudioClip heavyBreathingSound;

	public bool once = true;

	public UnityEngine.AudioClip getHitSound;

	public dynamic kamera;

	public bool regen = false;

	public UnityEngine.GUIStyle boxStyle;

	public int x = 353;

	public int y = 894;

	[System.NonSerialized]
	public static int enemyhealth = 100;

	[System.NonSerialized]
	public static bool alive = true;

	public virtual void Update()
	{
		// A zero adjustment only reclamps health and recomputes the bar length each frame.
		AddjustCurrentHealth(0);
	}

	public virtual void Start()
	{
		healthBarLength = (UnityEngine.Screen.width / 2);
		maxTimer = timer;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kamera, null))
		{
			kamera = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera");
		}
	}

	public virtual void OnGUI()
	{
		if (curHealth <= 0 && alive)
		{
			// Health goes back to 100 whatever maxHealth is, and alive stays true.
			curHealth = 100;
			alive = true;
			scriptPauseMenu.spikes = true;
		}
	}

	public virtual void AddjustCurrentHealth(dynamic adj)
	{
		curHealth += (int)adj;
		if (curHealth < 1)
		{
			curHealth = 0;
		}
		if (curHealth > maxHealth)
		{
			curHealth = maxHealth;
		}
		if (maxHealth < 1)
		{
			maxHealth = 1;
		}
		// Float division keeps the ratio fractional; e.g. width 1024 with 50 of 100 health gives
		// 512 × 0.5 = 256.
		healthBarLength = ((UnityEngine.Screen.width / 2) * (curHealth / UnityScript.Lang.UnityBuiltins.parseFloat(maxHealth)));
	}

	public virtual System.Collections.IEnumerator RegenTimer()
	{
		CancelInvoke("HealthRegen");
		hit++;
		// A second call raises hit to 2 and ends a running countdown at its next check.
		while (timer > 0 && hit == 1)
		{
			yield return new UnityEngine.WaitForSeconds(1);
			timer -= 1;
			if (timer <= 0)
			{
				hit2 = true;
				UnityEngine.MonoBehaviour.print("OK");
				InvokeRepeating("HealthRegen", 1F, 1F);
			}
		}
		timer = maxTimer;
		hit = 1;
	}

	public virtual void HealthRegen()
	{
		regen = true;
		UnityScript.Lang.UnityRuntimeServices.GetProperty(kamera, "transform").GetComponent("Vignetting").enabled = false;
		if (curHealth < maxHealth && alive)
		{
			UnityEngine.MonoBehaviour.print(hit2);
			UnityEngine.MonoBehaviour.print("Regen");
			AddjustCurrentHealth(hitpoints);
		}
		else
		{
			CancelInvoke("HealthRegen");
			regen = false;
		}
		hit = 0;
	}

	public virtual void GetSound()
	{
		audio.clip = getHitSound;
		audio.Play();
	}

	public virtual void Main()
	{
	}
}
