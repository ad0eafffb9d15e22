/// <summary>
/// Declares named integer options for anti-aliasing, bloom, depth of field, edge detection, lens
/// flare, sun shafts, AI behaviour, screen alignment and jump movement transfer. Every member has
/// an explicit value, and some enums start at 1 or skip numbers, so a stored number maps to exactly
/// these constants.
/// </summary>
public enum AAMode {
	FXAA2 = 0,
	FXAA3Console = 1,
	FXAA1PresetA = 2,
	FXAA1PresetB = 3,
	NFAA = 4,
	SSAA = 5,
	DLAA = 6,
}

public enum AItype {
	Recond = 0,
	Attacker = 1,
}

public enum Alighnment {
	None = 0,
	LeftTop = 1,
	RightTop = 2,
	LeftBot = 3,
	RightBot = 4,
}

public enum Alignment {
	None = 0,
	LeftTop = 1,
	RightTop = 2,
	LeftBot = 3,
	RightBot = 4,
}

public enum BloomScreenBlendMode {
	Screen = 0,
	Add = 1,
}

/// <summary>
/// No member has value 0, so default(BokehDestination) is not a named member.
/// </summary>
public enum BokehDestination {
	Background = 1,
	Foreground = 2,
	BackgroundAndForeground = 3,
}

public enum ColorCorrectionMode {
	Simple = 0,
	Advanced = 1,
}

public enum Dof34QualitySetting {
	OnlyBackground = 1,
	BackgroundAndForeground = 2,
}

/// <summary>
/// The values are 1, 2 and 4, not consecutive.
/// </summary>
public enum DofBlurriness {
	Low = 1,
	High = 2,
	VeryHigh = 4,
}

public enum DofResolution {
	High = 2,
	Medium = 3,
	Low = 4,
}

public enum EdgeDetectMode {
	TriangleDepthNormals = 0,
	RobertsCrossDepthNormals = 1,
	SobelDepth = 2,
	SobelDepthThin = 3,
	TriangleLuminance = 4,
}

public enum HDRBloomMode {
	Auto = 0,
	On = 1,
	Off = 2,
}

public enum LensflareStyle34 {
	Ghosting = 0,
	Anamorphic = 1,
	Combined = 2,
}

public enum MovementTransferOnJump {
	None = 0,
	InitTransfer = 1,
	PermaTransfer = 2,
	PermaLocked = 3,
}

public enum ShaftsScreenBlendMode {
	Screen = 0,
	Add = 1,
}

public enum SunShaftsResolution {
	Low = 0,
	Normal = 1,
	High = 2,
}

public enum TweakMode34 {
	Basic = 0,
	Complex = 1,
}
