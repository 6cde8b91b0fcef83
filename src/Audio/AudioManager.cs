/*
 * Configures one AudioSource per AudioType entry when the singleton wakes, then plays or stops
 * sounds by name. OnStart runs from MonoSingleton's Awake. For each entry it reuses a source
 * already set on the entry or adds a new one to this GameObject, then copies clip, loop, volume,
 * pitch and mixer group onto it. Play and Stop use Array.Find, which returns the first entry with
 * an exactly matching Name, and act on its stored Source, so they depend on OnStart having run
 * first.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Serialization;

namespace Audio
{
    public class AudioManager : MonoSingleton<AudioManager>
    {
        public AudioType[] AudioTypes;
        protected override void OnStart()
        {
            // 先执行基类的OnStart
            base.OnStart();
            foreach (var audioType in AudioTypes)
            {
                // Empty slots in the inspector array are skipped and get no source.
                if (audioType == null) continue;
                AudioSource source;
                if(audioType.Source!=null) source = audioType.Source;
                else source = gameObject.AddComponent<AudioSource>();
                audioType.Source = source;
                // 为新创建的AudioSource对象赋值,该对象用于后续播放音频
                source.clip = audioType.Clip;
                source.loop = audioType.Loop;
                source.volume = audioType.Volume;
                source.pitch = audioType.Pitch;
                source.outputAudioMixerGroup = audioType.Group;
            }
        }

        public void Play(string name)
        {
            // 此处用于查找名称为name的音频类型
            var audioType = Array.Find(AudioTypes, a => a.Name == name);
            if (audioType == null || audioType.Source == null)
            {
                Debug.LogWarning("Audio type not found or AudioSource is null");
                return;
            }
            audioType.Source.Play();
        }
        public void Stop(string name)
        {
            // 此处用于查找名称为name的音频类型
            var audioType = Array.Find(AudioTypes, a => a.Name == name);
            if (audioType == null || audioType.Source == null)
            {
                Debug.LogWarning("Audio type not found or AudioSource is null");
                return;
            }
            audioType.Source.Stop();
        }
    }
}
