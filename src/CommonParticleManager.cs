/*
 * Plays a particle system chosen by enum; each enum value's integer is its index in the
 * inspector-assigned array.
 */
using DG.Tweening;
using UnityEngine;

public class CommonParticleManager : MonoBehaviour
{
    public enum eCommonParticle
    {
        changeLook,                 // 의상 변경
        DateSceneChangeLook,        // 데이트씬 의상 변경
        InviteBoy,                  // 데이트씬 남자 초대
        MAXCOUNT,
        Undefine
    }

    public ParticleSystem[] commonParticleArr;

    public void PlaySystemParticle( eCommonParticle _particleType)
    {
        // The array must be ordered to match the enum.
        commonParticleArr[(int)_particleType].Play();
    }

}
