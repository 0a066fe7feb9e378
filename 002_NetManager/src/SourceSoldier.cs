/*
 * Shows the target soldier's head and evolve stars. UpdateSoldier stores the soldier, sets the
 * head from the model of its base data, and then draws the stars from its evolve value.
 */
using UnityEngine;

public class SourceSoldier : MonoBehaviour {
		public UISprite roleImage;
		public UIGrid starGrid;
        public UISprite starTag;

		private PlayerSoldier soldier = null;

		// Use this for initialization
		void Start ()
		{

		}
		
		// Update is called once per frame
		void Update ()
		{
				
		}

		public PlayerSoldier GetSoldierData()
		{
				return soldier;
		}

		public void UpdateSoldier (PlayerSoldier pSoldier)
		{
				soldier = pSoldier;
				// A null soldier clears the stored reference but leaves the previous head and
				// stars on screen.
				if (pSoldier == null)
				{
						return;
				}
				
				SoldierBase baseSoldierInfo = pSoldier.GetBaseData ();
        
        roleImage.spriteName = PublicTools.GetSoldierHeadAllName(baseSoldierInfo.GetModelData().Skl, baseSoldierInfo.GetModelData().Grade);
				roleImage.MakePixelPerfect ();

		UpdateStars (pSoldier.evolve);
		}

		/// <summary>
		/// Values above 5 replace the star grid with a single wing sprite: 6, 7 and 8 each get
		/// their own sprite, and higher values keep whatever sprite was set last. Values up to 5
		/// activate the first `star` grid children, so 3 shows children 0 to 2.
		/// </summary>
		private void UpdateStars (int star)
		{
                if (star > 5)
                {
                    starTag.gameObject.SetActive(true);
                    starGrid.gameObject.SetActive(false);

                    if (star == 6)
                    {
                        starTag.spriteName = "evolve_level_starwing";
                    }
                    else if (star == 7)
                    {
                        starTag.spriteName = "evolve_level_starwing01";
                    }
                    else if (star == 8)
                    {
                        starTag.spriteName = "evolve_level_starwing02";
                    }
                }
                else
                {
                    starTag.gameObject.SetActive(false);
                    starGrid.gameObject.SetActive(true);
                    for (int i = 0; i < starGrid.transform.childCount; i++)
                    {
                        starGrid.transform.GetChild(i).gameObject.SetActive(i < star);
                    }

                    starGrid.Reposition();
                }
		}
}
