/*
 * Keeps the project's shader names in one place and caches the Shader objects found for them. Each
 * property calls Shader.Find on first use and keeps the result in its static field; because the
 * check is against null, a name Shader.Find cannot resolve is looked up again on every later
 * access. Shader.Find only returns shaders available at runtime, so a shader referenced here only
 * by name must also be included in the build for the lookup to succeed.
 */
using UnityEngine;

public class ShaderData
{
    /// <summary>
    /// Each name must match the shader's declared name exactly, since Shader.Find matches on the
    /// full name.
    /// </summary>
    public const string GameWeaponShaderName = "meldarex/BRDFLit";
    public const string ScopeShaderName = "meldarex/meldarex-Weapon-LightProbe-Cube";
    /// <summary>
    /// WeaponShaderName and MenuWeaponShaderName hold the same name, so WeaponShader and
    /// MenuWeaponShader resolve to the same shader through separate cache fields.
    /// </summary>
    public const string WeaponShaderName = "meldarex/meldarex-Weapon-LightProbe";
    public const string MenuWeaponShaderName = "meldarex/meldarex-Weapon-LightProbe";
    public const string MenuWeaponCombineShaderName = "meldarex/meldarex-Weapon-LightProbe-Combine-Outline";
    public const string WeaponShadowShaderName = "meldarex/meldarex-Shadow";
    public const string WeaponLightShaderName = "meldarex/meldarex-Light";
    public const string SimpleLightmapShaderName = "meldarex/SimpleLightMap";
    public const string MetalLightmapShaderName = "meldarex/meldarex-SimpleLightMap-Metal";
    /// <summary>
    /// Unlike the others, this names one of Unity's built-in mobile particle shaders.
    /// </summary>
    public const string BloodShaderName = "Mobile/Particles/Multiply";
    public const string FluidShaderName = "meldarex/meldarex-Glass-Fluid";
    public const string XRayShaderName = "meldarex/xray";

    /// <summary>
    /// Cache fields start null; the explicit initializer here has the same effect as the default on
    /// the rest.
    /// </summary>
    static Shader _GameWeaponShader = null;
    static Shader _ScopeShader;
    static Shader _WeaponShader;
    static Shader _MenuWeaponShader;
    static Shader _MenuWeaponCombineShader;
    static Shader _WeaponShadowShader;
    static Shader _WeaponLightShader;
    static Shader _SimpleLightmapShader;
    static Shader _MetalLightmapShader;
    static Shader _BloodShader;
    static Shader _FluidShader;
    static Shader _XRayShader;
    public static Shader GameWeaponShader
    {
        get{
            if(_GameWeaponShader == null)
            {
                _GameWeaponShader = Shader.Find (GameWeaponShaderName);
            }
            return _GameWeaponShader;
        }
    }
    /// <summary>
    /// Arms use the weapon shader; this reuses GameWeaponShader's cache instead of doing its own
    /// lookup.
    /// </summary>
    public static Shader GameArmShader
    {
        get{
            return GameWeaponShader;
        }
    }
    
    public static Shader ScopeShader {
        get {
            if (_ScopeShader == null) {
                _ScopeShader = Shader.Find (ScopeShaderName);
            }
            return _ScopeShader;
        }
    }
    
    public static Shader WeaponShader {
        get {
            if(_WeaponShader == null)
            {
                _WeaponShader = Shader.Find (WeaponShaderName);
            }
            return _WeaponShader;
        }
    }
    
    public static Shader MenuWeaponShader {
        get {
            if(_MenuWeaponShader == null)
            {
                 _MenuWeaponShader = Shader.Find (MenuWeaponShaderName);
            }
            return _MenuWeaponShader;
        }
    }
    
    /// <summary>
    /// The combine-outline variant has its own cache field, so it and MenuWeaponShader can both be
    /// held at once.
    /// </summary>
    public static Shader MenuWeaponCombineShader {
        get {
            if(_MenuWeaponCombineShader ==null){
                _MenuWeaponCombineShader = Shader.Find(MenuWeaponCombineShaderName);
            }
            return _MenuWeaponCombineShader;
        }
    }
    
    public static Shader WeaponShadowShader {
        get {
            if(_WeaponShadowShader == null)
            {
                _WeaponShadowShader = Shader.Find (WeaponShadowShaderName);
            }
            return _WeaponShadowShader;
        }
    }
    
    public static Shader WeaponLightShader {
        get {
            if(_WeaponLightShader == null)
            {
                _WeaponLightShader = Shader.Find (WeaponLightShaderName);
            }
            return _WeaponLightShader;
        }
    }
    
    public static Shader SimpleLightmapShader {
        get {
            if(_SimpleLightmapShader == null)
            {
                _SimpleLightmapShader = Shader.Find (SimpleLightmapShaderName);
            }
            return _SimpleLightmapShader;
        }
    }
    
    public static Shader MetalLightmapShader {
        get {
            if(_MetalLightmapShader == null)
            {
                _MetalLightmapShader = Shader.Find (MetalLightmapShaderName);
            }
            return _MetalLightmapShader;
        }
    }
    
    public static Shader BloodShader {
        get {
            if(_BloodShader == null)
            {
                _BloodShader = Shader.Find (BloodShaderName);
            }
            return _BloodShader;
        }
    }
    
    public static Shader FluidShader {
        get {
            if(_FluidShader == null)
            {
                _FluidShader = Shader.Find (FluidShaderName);
            }
            return _FluidShader;
        }
    }
    
    /// <summary>
    /// Same lookup-on-first-use pattern as the properties above.
    /// </summary>
    public static Shader XRayShader {
        get {
            if(_XRayShader == null)
            {
                _XRayShader = Shader.Find (XRayShaderName);
            }
            return _XRayShader;
        }
    }
    
}
