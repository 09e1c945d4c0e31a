/*
 * Sets the particle color fader's start color from the scheme, Color1 when takeWorldColor is set
 * and Color2 otherwise, and always fades it to transparent black.
 */
using UnityEngine;

public class ApplyColorSettingToParticleSystem : AbstractColorApplier {

    public LerpParticleSystemStartColor sys;

    private void Awake()
    {
       
    }

   

    protected override void doApplyColor(ColorSchema schema)
    {
        
        sys.startColor = takeWorldColor ? schema.Color1 : schema.Color2;
        sys.endColor = new Color(0,0,0,0);
      
    }
}
