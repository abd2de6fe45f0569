/*
 * Holds the game's clips; PlaySFX uses PlayOneShot on one source, so overlapping effects don't cut
 * each other off.
 */
using UnityEngine;
public class audio_manager : MonoBehaviour
{
    [SerializeField] AudioSource musicSource, SFXsource;
    public AudioClip bgm, pistol, zom1, zom2, zom1_death, zom2_death, zom_hit, player_jump, player_death, player_dmg, player_aim, player_walk;

    public void PlaySFX(AudioClip clip)
    {
        SFXsource.PlayOneShot(clip);
    }
}
