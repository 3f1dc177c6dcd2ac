using UnityEngine;

public enum GameOverState{PHOSPHORUS, NUTRIMENTS, TIME, LINE, STARS} // type de condition de game over

public enum LANGUES {ENGLISH, FRANCAIS}

// interfaces pour handler le click d une grosse text area

public delegate void ifClick(GameObject button);
public delegate void ifMouseOver(GameObject button);
public delegate void ifMouseOut(GameObject button);

/// <summary>
/// Each SCREEN_n shows panel n. Each AFTER_n waits for the next trigger to call nextStep.
/// </summary>
public enum TUTORIAL_STATE {
	INTRO,
	SCREEN_1,
	AFTER_1,
	SCREEN_2,
	AFTER_2,
	SCREEN_3,
	AFTER_3}
