/*
 * Serializable mute flag and three volume levels; Init restores full, unmuted settings.
 */
using System;


[Serializable]
public class SoundVolume {
	public bool Mute;
	public float BGM    =1f;
	public float Voice  =1f;
	public float SE     =1f;
	
	public SoundVolume(){}
	public void Init(){
		BGM    =1f;
		Voice  =1f;
		SE     =1f;
		Mute=false;
	}
}
