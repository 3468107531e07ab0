/*
 * Plays background music and short sound effects through the AudioSource components on this
 * object, and registers itself as TPCommonManager.s_audioManager. Awake loads the effect clips
 * from Resources and collects the sources. The first source plays the music, and the rest form a
 * pool that each effect method takes an idle source from. The saved musicCotrol value governs the
 * music and voiceCotrol governs the effects; for each, a stored 1 means off. Clear silences the
 * pool but leaves the music source playing.
 */
using UnityEngine;

public class TPAudioManager : MonoBehaviour {
    /// <summary>
    /// Every AudioSource on this object, collected in Awake. Index 0 is kept for music, and index 1
    /// onward is the effect pool.
    /// </summary>
    private AudioSource[] m_audios = null;
    /// <summary>
    /// The source reserved for music. It is normally m_audios[0] and is reassigned from there if it
    /// has been lost.
    /// </summary>
    private AudioSource m_bgSourceMusic ;
    private AudioClip m_bulletHit;
    /// <summary>
    /// Reloaded on every PlayBackgroudMusic call from TPCommonManager.s_bgMusicPath, so a changed
    /// path takes effect the next time music is requested.
    /// </summary>
    private AudioClip m_bgMusic;
    private AudioClip m_smallEnemyExplode;
    private AudioClip m_middleEnemyExplode;
    private AudioClip m_bigEnemyExplode;
    private AudioClip m_bigEnemyBulletSend;
    private AudioClip m_smallEnemyBulletSend;
    private AudioClip m_bulletSend;
    private AudioClip m_enemyTrackingSend; 
    /// <summary>
    /// Unlike the clips loaded once in Awake, this one is reloaded on every PlayingPlayerBulletSend
    /// call from TPCommonManager.s_playerBulletSendPath.
    /// </summary>
    private AudioClip m_playerBulletSend;
    private AudioClip m_eatItem;
    private AudioClip m_button;
    private AudioClip m_page;
    private AudioClip m_playSkill;
    private AudioClip m_enemyLaserSend;

    void Awake()
    {
        // A later instance only logs and returns, which leaves its m_audios null. Its Start and
        // effect calls then play nothing, and the first instance stays registered.
        if(TPCommonManager.s_audioManager!=null)
        {
            Debug.Log("more one audioManager want to instance");
            return;
        }
        TPCommonManager.s_audioManager = this;
        // Each clip is loaded once here. A path with no matching resource leaves its field null.
        m_page = (AudioClip)Resources.Load("Audio/Common/Page1",typeof(AudioClip));
        m_button = (AudioClip)Resources.Load("Audio/Common/InputBtn",typeof(AudioClip));
        m_bulletHit = (AudioClip)Resources.Load("Audio/AttackEffect",typeof(AudioClip));
        m_smallEnemyExplode = (AudioClip)Resources.Load("Audio/Common/SmallExplode",typeof(AudioClip));
        m_middleEnemyExplode = (AudioClip)Resources.Load("Audio/Common/MiddleExplode1",typeof(AudioClip));
        m_bigEnemyExplode = (AudioClip)Resources.Load("Audio/Common/BigExplode",typeof(AudioClip));
        m_bigEnemyBulletSend = (AudioClip)Resources.Load("Audio/Common/BigEnemyBulletSend1",typeof(AudioClip));
        m_smallEnemyBulletSend = (AudioClip)Resources.Load("Audio/Common/SmallEnemyBulletSend",typeof(AudioClip));
        m_bulletSend = (AudioClip)Resources.Load("Audio/Common/BulletSend1",typeof(AudioClip));
        m_enemyTrackingSend = (AudioClip)Resources.Load("Audio/Common/EnemyTrackingSend",typeof(AudioClip));
        m_eatItem = (AudioClip)Resources.Load("Audio/Common/EatItem",typeof(AudioClip));
        m_playSkill = (AudioClip)Resources.Load("Audio/Common/PlaySkill2",typeof(AudioClip));
        m_enemyLaserSend = (AudioClip)Resources.Load("Audio/Common/EnemyLaserSend1",typeof(AudioClip));

        // GetComponents returns plain components, so each one is cast back to AudioSource. The
        // order of this array decides which source becomes the music source.
        var sources = this.GetComponents(typeof(AudioSource));
        m_audios = new AudioSource[sources.Length];
        for (int i = 0; i < sources.Length; i++)
        {
            m_audios[i] = sources[i] as AudioSource;
        }

        // At least one AudioSource is needed for this index to exist. With exactly one, the pool
        // is empty and every effect call is dropped.
        m_bgSourceMusic = m_audios[0];
    }

    /// <summary>
    /// Start runs after Awake, so the sources are already collected when the music first starts.
    /// </summary>
    void Start()
    {
        PlayBackgroudMusic();
    }

    /// <summary>
    /// The stored musicCotrol value picks the branch: missing or -1 starts or keeps the music
    /// looping, 1 stops it, and any other value leaves the source as it is. The clip is loaded
    /// before the null check.
    /// </summary>
    public void PlayBackgroudMusic()
    {
        m_bgMusic = (AudioClip)Resources.Load("Audio/Bg/" + TPCommonManager.s_bgMusicPath, typeof(AudioClip));

        if (m_audios == null)
        {
            return;
        }
        // Unity's null test also catches a destroyed source, so the music falls back to the first
        // collected source.
        if(!m_bgSourceMusic)
        {
            m_bgSourceMusic = m_audios[0];
        }
       

        if (!PlayerPrefs.HasKey("musicCotrol") || (PlayerPrefs.HasKey("musicCotrol") && PlayerPrefs.GetInt("musicCotrol") == -1))
        {
            m_bgSourceMusic.loop = true;
            // If the requested clip is already assigned, it is only resumed when stopped. Calling
            // again with the same path therefore does not restart a playing track.
            if (m_bgSourceMusic.clip == m_bgMusic)
            {
                if (!m_bgSourceMusic.isPlaying)
                {
                    if (!m_bgSourceMusic.enabled)
                    {
                        m_bgSourceMusic.enabled = true;
                    }
                    m_bgSourceMusic.Play();
                }
            }
            else
            {
                // A different clip is swapped in and started from its beginning. This is how the
                // music changes when the path changes, for example to BossBg.
                m_bgSourceMusic.Stop();
                m_bgSourceMusic.clip = m_bgMusic;

                m_bgSourceMusic.Play();

                if (!m_bgSourceMusic.enabled)
                {
                    m_bgSourceMusic.enabled = true;
                }

            }
        }
        else if (PlayerPrefs.HasKey("musicCotrol") && PlayerPrefs.GetInt("musicCotrol") == 1)
        {
            // Off stops the track but keeps its clip. A later call with music on and the same path
            // finds that clip and plays it again from the start.
            m_bgSourceMusic.Stop();
        }


    }

    /// <summary>
    /// Every effect method follows the same steps. It returns at once when voiceCotrol is stored as
    /// 1. Otherwise it takes an idle pool source, makes it non-looping, sets a fixed volume,
    /// enables it and fires the clip with PlayOneShot. When every pool source is busy, the sound is
    /// dropped.
    /// </summary>
    public void SmallEnemyExplode()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();
        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            // The volume is set on each call because the sources are shared, and an earlier effect
            // may have left one at 0.1 or 0.5. PlayOneShot is heard at the source's volume.
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            // PlayOneShot leaves the source's clip unchanged, so the music logic and later effects
            // are not affected by which clip was last played here.
            audioSourceTemp.PlayOneShot(m_smallEnemyExplode);
        }

    }

    /// <summary>
    /// Same steps and volume of 1 as the explosion sounds, using the hit clip loaded from
    /// Audio/AttackEffect.
    /// </summary>
    public void BulletHit()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();
       
        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_bulletHit);
        }
    }
    /// <summary>
    /// The page and button sounds below use the same steps at full volume.
    /// </summary>
    public void PlayingPageAudio()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_page);
        }
    }

    public void PlayingInputBtnAudio()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_button);
        }
    }

    /// <summary>
    /// Plays the same clip, at the same volume, as SmallEnemyExplode.
    /// </summary>
    public void PlayingSmallEnemyExplode()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_smallEnemyExplode);
        }


    }

    /// <summary>
    /// The middle and big explosions follow the same steps at full volume, each with its own clip.
    /// </summary>
    public void PlayingMiddleEnemyExplode()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_middleEnemyExplode);
        }


    }

    public void PlayingBigEnemyExplode()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_bigEnemyExplode);
        }


    }

    public void PlayingBigEnemyBulletSend()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            // Shot sounds play at 0.1, the laser and tracking sounds at 0.5, and explosions, hits,
            // pickups, skills and UI sounds at 1.
            audioSourceTemp.volume = 0.1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_bigEnemyBulletSend);
        }

    }
    public void PlayingSmallEnemyBulletSend()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 0.1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_smallEnemyBulletSend);
        }

    }

    public void PlayingEnemyLaserSend()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 0.5f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_enemyLaserSend);
        }
    }

    /// <summary>
    /// Same steps at 0.1 volume, with the clip loaded from Audio/Common/BulletSend1.
    /// </summary>
    public void PlayingBulletSend()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 0.1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }
            audioSourceTemp.PlayOneShot(m_bulletSend);
      
        }

    }

    /// <summary>
    /// Same steps at 0.5 volume, with the tracking-shot clip.
    /// </summary>
    public void PlayingTrackingBulletSend()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 0.5f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_enemyTrackingSend);
        }

    }


    public void PlayingPlayerBulletSend()
    {
        // The clip is reloaded before the mute check, so it always matches the current path even
        // when the sound is then muted.
        m_playerBulletSend = (AudioClip)Resources.Load("Audio/Common/" + TPCommonManager.s_playerBulletSendPath, typeof(AudioClip));

        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 0.1f;

            audioSourceTemp.PlayOneShot(m_playerBulletSend);
        }


    }

    /// <summary>
    /// The pickup and skill sounds follow the same steps at full volume.
    /// </summary>
    public void PlayingEatItem()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }

        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_eatItem);
        }


    }

    public void PlayingSkill()
    {
        if (PlayerPrefs.HasKey("voiceCotrol") && PlayerPrefs.GetInt("voiceCotrol") == 1)
        {
            return;
        }
        AudioSource audioSourceTemp = GetAudioSource();

        if (audioSourceTemp)
        {
            audioSourceTemp.loop = false;
            audioSourceTemp.volume = 1f;

            if (!audioSourceTemp.enabled)
            {
                audioSourceTemp.enabled = true;
            }

            audioSourceTemp.PlayOneShot(m_playSkill);
        }


    }

    /// <summary>
    /// Returns the first source from index 1 onward that is not playing. It returns null when no
    /// manager is registered, when the sources were never collected, or when all of them are busy.
    /// Starting at 1 keeps effects off the music source. For example, with four sources where
    /// source 1 is busy and source 2 is idle, source 2 is returned.
    /// </summary>
    private AudioSource GetAudioSource()
    {
        if(!TPCommonManager.s_audioManager)
        {
            return null;
        }
        if (m_audios != null)
        {
            for (int i = 1; i < m_audios.Length; i++)
            {
                if (!m_audios[i].isPlaying)
                {
                    return m_audios[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Stops and clears the clip of every source except the music one, those playing a one-shot
    /// (which sets no clip) too.
    /// </summary>
    public void Clear()
    {
        // Sources are compared against m_bgSourceMusic instead of skipping index 0, so whichever
        // source currently holds the music is spared.
        if (m_audios != null)
        {
            for (int i = 0; i < m_audios.Length; i++)
            {
                // Unity's null test skips entries that have been destroyed since Awake.
                if (m_audios[i])
                {
                    if (m_audios[i] != m_bgSourceMusic)
                    {
                        m_audios[i].Stop();
                        m_audios[i].clip = null;

                    }
                }

            }
        }

    }
}
