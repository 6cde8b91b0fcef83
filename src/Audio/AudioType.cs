/*
 * Serializable settings for one named sound. AudioManager copies these values onto Source and
 * fills Source in when it is left empty.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{
    /**
    * 描述：音频类
    */
    [Serializable]
    public class AudioType
    {
        public AudioSource Source;

        public AudioClip Clip;

        public AudioMixerGroup Group;
        
        public string Name;

        [Range(0, 1f)]
        public float Volume;

        [Range(0.1f, 5f)]
        public float Pitch;

        public bool Loop;
    }
}
