/*
 * Serializable animation settings for one view step: clip names for camera, background and
 * sprites, a loop flag for each, and a wait value.
 */
using System;

[Serializable]
public class avgViewAnimeData
{
    public string     camera_anime;
    public string     bg_anime;
    public string     sprite_anime;
    public bool       camera_anime_loop;
    public bool       bg_anime_loop;
    public bool       sprite_anime_loop;
    public int        anime_wait;

    /// <summary>
    /// Defaults are no clips, no looping and zero wait.
    /// </summary>
    public avgViewAnimeData()
    {
        this.camera_anime = string.Empty;
        this.bg_anime     = string.Empty;
        this.sprite_anime = string.Empty;

        this.camera_anime_loop = false;
        this.bg_anime_loop     = false;
        this.sprite_anime_loop = false;

        this.anime_wait = 0;
    }

    /// <summary>
    /// Copies field by field; strings are immutable, so sharing them keeps the copy independent.
    /// </summary>
    public avgViewAnimeData( avgViewAnimeData d )
    {
        this.camera_anime = d.camera_anime;
        this.bg_anime     = d.bg_anime;
        this.sprite_anime = d.sprite_anime;

        this.camera_anime_loop = d.camera_anime_loop;
        this.bg_anime_loop     = d.bg_anime_loop;
        this.sprite_anime_loop = d.sprite_anime_loop;

        this.anime_wait = d.anime_wait;
    }
}
