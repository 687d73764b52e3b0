/*
 * Serializable screen-effect settings for one view step: a fixed effect name with fixdis_time and
 * fixdis_enabled, and camera flags for blur, gray, sepia and glow next to cam_efx_enable.
 */
using System;

[Serializable]
public class avgViewEffectsData
{
    public string   fixeffect;
    public bool     cam_efx_enable;
    
    public float    fixdis_time;
    public bool     fixdis_enabled;

    public bool     cam_efx_blur;
    public bool     cam_efx_gray;
    public bool     cam_efx_sepia;
	public bool     cam_efx_glow;

    public avgViewEffectsData()
    {
        this.fixeffect      = string.Empty;
        this.fixdis_enabled = false;
        // All effects start off, and fixdis_time defaults to 0.5 even while fixdis_enabled is
        // false.
        this.fixdis_time    = 0.5f;

        this.cam_efx_enable = false;
        this.cam_efx_blur  = false;
        this.cam_efx_gray  = false;
        this.cam_efx_sepia = false;
        this.cam_efx_glow  = false;
    }

    public avgViewEffectsData( avgViewEffectsData d )
    {
        this.fixeffect      = d.fixeffect;
        this.fixdis_enabled = d.fixdis_enabled;
        this.fixdis_time    = d.fixdis_time;

        this.cam_efx_enable = d.cam_efx_enable;
        this.cam_efx_blur  = d.cam_efx_blur;
        this.cam_efx_gray  = d.cam_efx_gray;
        this.cam_efx_sepia = d.cam_efx_sepia;
        this.cam_efx_glow  = d.cam_efx_glow;
    }
}
