/*
 * Equips the player's weapons and spells from pre-built pools indexed by enum value, so mainGuns,
 * sideGuns and spells each need an entry at every value used. Init must run first: it stores the
 * fire rate and data collections that every swap reads, then equips the ship's starting loadout. A
 * gun swap activates and initialises the new controller before disabling the old one. A spell swap
 * refreshes a spell already owned, fills an empty slot, or replaces a random one.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Gun;
using MELVANIA.SO;
using MELVANIA.Enums;
using MELVANIA.Spell;

namespace MELVANIA.Player
{
    public class PlayerGunAndSpellSwapper : MonoBehaviour
    {

        /// <summary>
        /// The ship's fire rate, forwarded to every gun's Init.
        /// </summary>
        private float playerFireRate;

        public PlayerController playerController;

        public List<GunController> mainGuns;
        public List<SideGunController> sideGuns;
        public List<SpellController> spells;

        public GunController currentMainGun;
        public GunController currentSideGun;
        public SpellController currentSpell1, currentSpell2;

        GunDataCollectionSO gunsData;

        /// <summary>
        /// Holds the most recently activated main gun. When the requested type is already active it
        /// still equals activeMainGun, so the final assignment changes nothing.
        /// </summary>
        GunController mainGunToActivate;
        GunController activeMainGun;

        SideGunController sideGunToActivate;
        SideGunController activeSideGun;

        public GunDataCollectionSO gunDatas;
        public SpellDataCollectionSO spellDatas;
        SpellDataSO spellDataSO;

        #region MainGun

        public void Init(float _playerFireRate, MainGunType _initialMainGun, SideGunType _initialSideGun, GunDataCollectionSO _guns, SpellType _initialSpell1, SpellType _initialSpell2, SpellDataCollectionSO _spellDatas)
        {

            playerFireRate = _playerFireRate;

            // The data collections are stored before the equip calls below, which read them.
            gunDatas = _guns;

            spellDatas = _spellDatas;

            NewMainGun(_initialMainGun);

            NewSideGunType(_initialSideGun);

            InitialSpells(_initialSpell1, _initialSpell2);

        }

        public void NewMainGun(MainGunType mainGunType)
        {
            // The first call has no active gun, so it only activates one. Later calls with a
            // different type also disable the old gun.
            if(activeMainGun != null)
            {
                if(activeMainGun.mainGunType != mainGunType)
                {
                    // The pool index is the enum value, so mainGuns must be ordered by
                    // MainGunType.
                    mainGunToActivate = mainGuns[(int)mainGunType];
                    mainGunToActivate.gameObject.SetActive(true);

                    // Entry 0 serves as the default data.
                    GunDataSO currentMainGunDataSO = gunDatas.gunDatas.Find(X => X.mainGunType == mainGunType);
                    GunDataSO defGunDataSO = gunDatas.gunDatas[0];

                    // List.Find returns null when no entry has this type, and that null is passed
                    // on to Init.
                    mainGunToActivate.Init(currentMainGunDataSO, defGunDataSO, playerFireRate);

                    // Disabling the old gun only after the new one is initialised means one gun is
                    // enabled throughout the swap.
                    activeMainGun.Disable();
                }
            }
            else
            {
                mainGunToActivate = mainGuns[(int)mainGunType];
                mainGunToActivate.gameObject.SetActive(true);

                GunDataSO currentMainGunDataSO = gunDatas.gunDatas.Find(X => X.mainGunType == mainGunType);
                GunDataSO defGunDataSO = gunDatas.gunDatas[0];

                mainGunToActivate.Init(currentMainGunDataSO, defGunDataSO, playerFireRate);
            }

            activeMainGun = mainGunToActivate;
        }

        #endregion

        #region SideGun

        public void NewSideGunType(SideGunType sideGunType)
        {
            if(activeSideGun != null)
            {
                if (activeSideGun.sideGunType != sideGunType)
                {
                    sideGunToActivate = sideGuns[(int)sideGunType];
                    sideGunToActivate.gameObject.SetActive(true);

                    // Side-gun data is found by its sideGunType field in the same list the main
                    // guns use.
                    GunDataSO currentSideGunDataSO = gunDatas.gunDatas.Find(X => X.sideGunType == sideGunType);
                    GunDataSO defGunDataSO = gunDatas.gunDatas[0];

                    sideGunToActivate.Init(currentSideGunDataSO, defGunDataSO, playerFireRate);

                    activeSideGun.Disable();
                }
            }
            else
            {
                sideGunToActivate = sideGuns[(int)sideGunType];
                sideGunToActivate.gameObject.SetActive(true);

                GunDataSO currentSideGunDataSO = gunDatas.gunDatas.Find(X => X.sideGunType == sideGunType);
                GunDataSO defGunDataSO = gunDatas.gunDatas[0];

                sideGunToActivate.Init(currentSideGunDataSO, defGunDataSO, playerFireRate);
            }

            activeSideGun = sideGunToActivate;
        }

        #endregion

        #region Spells

        /// <summary>
        /// For example, if the slots hold spells 1 and 2, picking up 1 resets slot 1's cooldown,
        /// while picking up 3 overwrites slot 1 or slot 2 at random. A slot counts as empty when
        /// its spellType is 0.
        /// </summary>
        public void NewSpell(SpellType spellType)
        {
            //Ako je to vec jedan od spelova igraca
            if (currentSpell1.spellType == spellType)
            {
                currentSpell1.cooldownLeft = 0;
                return;
            }
            else if (currentSpell2.spellType == spellType)
            {
                currentSpell2.cooldownLeft = 0;
                return;
            }

            //Ako mu je prvi spell prazan
            if (currentSpell1.spellType == 0)
            {
                // The pooled controller is swapped in and initialised from data found by type. The
                // controller it replaces gets no teardown here.
                currentSpell1 = spells[(int)spellType];
                SpellDataSO currentSpellDataSO = spellDatas.spellDatas.Find(X => X.spellType == spellType);
                currentSpell1.Init(currentSpellDataSO);
                return;
            }
            else if (currentSpell2.spellType == 0) //ako mu je drugi spell prazan
            {
                currentSpell2 = spells[(int)spellType];
                SpellDataSO currentSpellDataSO = spellDatas.spellDatas.Find(X => X.spellType == spellType);
                currentSpell2.Init(currentSpellDataSO);
                return;
            }
            else
            {
                if (HelperFunctions.GetRandomBool()) //zamijeni random spell
                {
                    currentSpell1 = spells[(int)spellType];
                    SpellDataSO currentSpellDataSO = spellDatas.spellDatas.Find(X => X.spellType == spellType);
                    currentSpell1.Init(currentSpellDataSO);
                }
                else
                {
                    currentSpell2 = spells[(int)spellType];
                    SpellDataSO currentSpellDataSO = spellDatas.spellDatas.Find(X => X.spellType == spellType);
                    currentSpell2.Init(currentSpellDataSO);
                }
            }
        }

        public void InitialSpells(SpellType spell1, SpellType spell2)
        {
            // If both starting spells match, the same pooled controller ends up in both slots.
            currentSpell1 = spells[(int)spell1];
            SpellDataSO currentSpellDataSO1 = spellDatas.spellDatas.Find(X => X.spellType == spell1);
            currentSpell1.Init(currentSpellDataSO1);
            currentSpell2 = spells[(int)spell2];
            SpellDataSO currentSpellDataSO2 = spellDatas.spellDatas.Find(X => X.spellType == spell2);
            currentSpell2.Init(currentSpellDataSO2);
        }

        #endregion


    }
}
