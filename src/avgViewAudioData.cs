/*
 * Serializable audio settings for one view step. The voice, BGM and atoms channels each hold one
 * ValueData, and sound holds any number of effects. The copy constructor builds new ValueData
 * objects throughout, so editing a copy leaves the source untouched.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class avgViewAudioData
{
    [Serializable]
    public class ValueData
    {
        public string file;
        public float delay;
        public bool   next;

        public ValueData()
        { 
            this.Clear();
        }

        public ValueData( ValueData d )
        {
            this.file  = d.file;
            this.delay = d.delay;
            this.next  = d.next;
        }

        public void Clear()
        {
            this.file  = string.Empty;
            this.delay = 0.0f;
            this.next  = false;
        }

        /// <summary>
        /// Only string.Empty counts as empty; a null file does not.
        /// </summary>
        public bool isEmpty() { return this.file == string.Empty; }
        /// <summary>
        /// Matches just Stop and stop; other casings are treated as file names.
        /// </summary>
        public bool CheckStop(){ return this.file == "Stop" || this.file == "stop"; }
    }

    public ValueData voice;
    public ValueData bgm;
    public ValueData atoms;
    public List<ValueData> sound;

    public avgViewAudioData()
    {
        this.Clear();
    }
    public avgViewAudioData( avgViewAudioData d )
    {
        this.sound = new List<ValueData>();
        // d.sound must not be null.
        this.sound.AddRange( d.sound.ConvertAll( s => new ValueData( s ) ) );
        this.voice = new ValueData( d.voice );
        this.bgm   = new ValueData( d.bgm ); 
        this.atoms = new ValueData( d.atoms ); 
    }

    public void Clear()
    {
        // Replaces objects rather than emptying them, so references taken before Clear keep the
        // old values.
        this.sound = new List<ValueData>();
        this.voice = new ValueData();
        this.bgm   = new ValueData(); 
        this.atoms = new ValueData(); 
    }
}
