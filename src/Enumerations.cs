/// <summary>
/// Enumerations for rendering effect options, character and enemy states, movement directions,
/// terrain feature kinds and jump momentum rules. Each member has an explicit number, so a value
/// stored as its integer keeps its meaning however the members are listed. Declaration order is not
/// value order, and any field of these types that is never assigned holds 0.
/// </summary>
[System.Serializable]
public enum AAMode
{
	FXAA3Console = 1, 
	FXAA2 = 0, 
	FXAA1PresetA = 2, 
	FXAA1PresetB = 3, 
	NFAA = 4, 
	SSAA = 5, 
	DLAA = 6, 
}

[System.Serializable]
public enum BloomScreenBlendMode
{
	Add = 1, 
	Screen = 0, 
}

[System.Serializable]
public enum BokehDestination
{
	/// <summary>
	/// No member is 0, so an unassigned BokehDestination field holds a value with no name here.
	/// </summary>
	Background = 1, 
	Foreground = 2, 
	BackgroundAndForeground = 3, 
}

[System.Serializable]
public enum CharacterState
{
	Running = 1, 
	/// <summary>
	/// Attacking is 17, the highest value, though it is listed second, so new states must not reuse
	/// 17.
	/// </summary>
	Attacking = 17, 
	Idle = 0, 
	WalkingBackwards = 2, 
	StrafingLeft = 3, 
	StrafingRight = 4, 
	Jumping = 5, 
	Falling = 6, 
	Landing = 7, 
	Climbing = 8, 
	Sliding = 9, 
	Using = 10, 
	Dead = 11, 
	ActionLocked = 12, 
	LeftForward = 13, 
	RightForward = 14, 
	Leftbeckward = 15, 
	RightBeckward = 16, 
}

[System.Serializable]
public enum ColorCorrectionMode
{
	Simple = 0, 
	Advanced = 1, 
}

[System.Serializable]
public enum Direction
{
	Forward = 1, 
	Stationary = 0, 
	Beckward = 2, 
	Left = 3, 
	Right = 4, 
	LeftForward = 5, 
	RightForward = 6, 
	Leftbeckward = 7, 
	RightBeckward = 8, 
}

[System.Serializable]
public enum Dof34QualitySetting
{
	OnlyBackground = 1, 
	BackgroundAndForeground = 2, 
}

[System.Serializable]
public enum DofBlurriness
{
	/// <summary>
	/// Values 1, 2 and 4 leave a gap, so casting 3 yields a value with no named member.
	/// </summary>
	Low = 1, 
	High = 2, 
	VeryHigh = 4, 
}

[System.Serializable]
public enum DofResolution
{
	High = 2, 
	Medium = 3, 
	Low = 4, 
}

[System.Serializable]
public enum EdgeDetectMode
{
	Thin = 0, 
	Thick = 1, 
}

[System.Serializable]
public enum EnemyAIStatus
{
	Idle = 0, 
	Attack = 1, 
	MeleeAttack = 2, 
	Spawning = 3, 
}

[System.Serializable]
public enum FeatureType
{
	Mountains = 0, 
	Hills = 1, 
	Plateaus = 2, 
}

[System.Serializable]
public enum HDRBloomMode
{
	Auto = 0, 
	On = 1, 
	Off = 2, 
}

[System.Serializable]
public enum LensflareStyle34
{
	Ghosting = 0, 
	Anamorphic = 1, 
	Combined = 2, 
}

[System.Serializable]
public enum MovementTransferOnJump
{
	None = 0, 
	InitTransfer = 1, 
	PermaTransfer = 2, 
	PermaLocked = 3, 
}

[System.Serializable]
public enum ShaftsScreenBlendMode
{
	Screen = 0, 
	Add = 1, 
}

[System.Serializable]
public enum SunShaftsResolution
{
	Low = 0, 
	Normal = 1, 
	High = 2, 
}

[System.Serializable]
public enum TweakMode34
{
	Basic = 0, 
	Complex = 1, 
}

/// <summary>
/// This type differs from EnemyAIStatus only in case and is a separate type: its value 2 is
/// onPatrol, where EnemyAIStatus uses 2 for MeleeAttack.
/// </summary>
[System.Serializable]
public enum enemyAIStatus
{
	Idle = 0, 
	Attack = 1, 
	onPatrol = 2, 
}
