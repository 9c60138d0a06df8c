/*
 * Plays music and sound effects from static caches of clips keyed by name; a Load call must come
 * first, since a play call for an unloaded key does nothing. Init builds, on first need, one
 * object kept across scene loads with a looping music source and four effect channels, shared by
 * every scene. Each volume is the caller's maximum times a saved fraction.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// サウンドを管理するクラス
/// BGMは一つのAudioSourceでループ再生し、シーンをまたいでも鳴り続ける
/// SEは番号で指定するチャンネルごとのAudioSourceで鳴らす
/// 音量は設定画面で保存した値(まだ保存していなければ最大)にmaxVolumeをかけたもの
/// </summary>
public class Sound {
	
	// 定数
	const int SE_CHANNEL = 4;				// SEのチャンネル数
	const string VOLBGM = "VolumeBGM";		// 設定画面と同じセーブデータのキー
	const string VOLSE = "VolumeSE";
	
	// ロードしたクリップ
	static Dictionary<string, AudioClip> bgmClips = new Dictionary<string, AudioClip>();
	static Dictionary<string, AudioClip> seClips = new Dictionary<string, AudioClip>();
	
	// 再生用のオブジェクト
	static GameObject soundObject;
	static AudioSource bgmSource;
	static AudioSource[] seSources;
	
	/// <summary>
	/// 再生用のオブジェクトがなければ作る
	/// </summary>
	static void Init() {
		
		if (soundObject == null) {
			
			soundObject = new GameObject("Sound");
			
			// シーンを切り替えても消さない
			Object.DontDestroyOnLoad(soundObject);
			
			bgmSource = soundObject.AddComponent<AudioSource>();
			bgmSource.loop = true;
			
			seSources = new AudioSource[SE_CHANNEL];
			for ( int i = 0 ; i < SE_CHANNEL ; i++ ) {
				seSources[i] = soundObject.AddComponent<AudioSource>();
			}
			
		}
		
	}
	
	public static void LoadBgm(string key, string resourceName) {
		
		// 一度ロードしたものはロードしない
		if (!bgmClips.ContainsKey(key)) {
			// A resource that fails to load is stored as null, so the key counts as loaded and is
			// not tried again.
			bgmClips[key] = Resources.Load(resourceName) as AudioClip;
		}
		
	}
	
	public static void LoadSe(string key, string resourceName) {
		
		if (!seClips.ContainsKey(key)) {
			seClips[key] = Resources.Load(resourceName) as AudioClip;
		}
		
	}
	
	public static void PlayBgm(string key) {
		PlayBgm(key, 1.0f);
	}
	
	public static void PlayBgm(string key, float maxVolume) {
		
		// ロードしていなければ鳴らさない
		if (!bgmClips.ContainsKey(key)) {
			return;
		}
		
		Init();
		
		bgmSource.Stop();
		bgmSource.clip = bgmClips[key];
		// A saved fraction of 0.8 with maxVolume 0.5 gives 0.4; with nothing saved the fraction is
		// 1, giving 0.5.
		bgmSource.volume = maxVolume * PlayerPrefs.GetFloat(VOLBGM, 1.0f);
		bgmSource.Play();
		
	}
	
	public static void StopBgm() {
		
		Init();
		
		bgmSource.Stop();
		
	}
	
	public static void PlaySe(string key) {
		PlaySe(key, 0, 1.0f);
	}
	
	public static void PlaySe(string key, int channel, float maxVolume) {
		
		// ロードしていなければ鳴らさない
		if (!seClips.ContainsKey(key)) {
			return;
		}
		
		Init();
		
		// Channel must be 0 to 3; a new sound on a channel replaces the one playing there, while
		// different channels overlap.
		seSources[channel].clip = seClips[key];
		seSources[channel].volume = maxVolume * PlayerPrefs.GetFloat(VOLSE, 1.0f);
		seSources[channel].Play();
		
	}
	
}
