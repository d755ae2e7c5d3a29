/*
 * Keeps the scene's seven sounds in public fields, which Scenes.Build fills by reflection, and
 * publishes itself through _instance in Awake, where a later Sound_Manager overwrites an earlier
 * one.
 */
using UnityEngine;

/// <summary>
/// The scene's sounds, one Sound_Manager per scene.
/// </summary>
public class Sound_Manager : MonoBehaviour
{
	public static Sound_Manager _instance;

	public AudioSource Sound_playarea;
	public AudioSource Sound_Button;
	public AudioSource Sound_Rain;
	public AudioSource horn_sound;
	public AudioSource sound_Wipers;
	public AudioSource indicator_sound;
	public AudioSource sound_trailerAttach;

	void Awake()
	{
		_instance = this;
	}

	public void Stop_AllSounds()
	{
		Sound_playarea.Stop();
		Sound_Button.Stop();
		Sound_Rain.Stop();
		horn_sound.Stop();
		sound_Wipers.Stop();
		indicator_sound.Stop();
		sound_trailerAttach.Stop();
	}
}
