/*
 * Chooses which menu prefab to open when this object starts, based on the static state that other
 * code sets beforehand. Most branches instantiate a prefab from Resources; the world cup branch
 * picks the group stage or the knockouts, and the sudden death and world cup branches also switch
 * the ad controller into its main menu state. When no player name is saved, the main menu branch
 * and the fallback branch open the profile menu instead and destroy this object's root.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuManager : MonoBehaviour {

	public enum MenuState {
		MAIN_MENU,		
		LANGUAGE_MENU,
		PLAYER_CUSTOM_MENU,
		PLAYER_GYM_MENU,
		PLAYER_POSTCUSTOM_MENU,
		INSUFFICIENT_COIN_MENU,
		MAP_MENU,
		FIGHT_MENU,
		TOURNAMENT_MENU,
		SUDDEN_DEATH_MENU,
		VERSUS_MENU,
		CUSTOMIZE_MENU,
		WORLDCUP_MENU,
		SELECTION_MENU,
		WCKNOCKOUTS,
        CAREER_MENU
	};

	public enum SubMenuState {
		VERSUS,
		MAIN_MENU,
		CUSTOM_PLAYER,
		POST_CUSTOM,
		STORE,
		GYM,
	};

	public static MenuState state;
	public static SubMenuState subState;


	void Start () {


        if (state == MenuState.MAIN_MENU) {
            // An empty player name means there is no profile yet, so the profile menu opens
            // instead of the main menu.
            if (GameConstants.getPlayerName() == string.Empty)
            {
                // Uses the prefab held by the music controller and loads from Resources only when
                // that prefab is null.
                if (BackgroundMusicController.instance.PlayerProfileMenu != null)
                {
                    Instantiate(BackgroundMusicController.instance.PlayerProfileMenu);
                }
                else
                {
                    Instantiate(Resources.Load("Menus/PlayerProfileMenu"));
                }
                Destroy(transform.root.gameObject);
            }
            else
            {
                Instantiate(Resources.Load("Menus/MainMenu"));
            }
		} else if( state == MenuState.SUDDEN_DEATH_MENU ){
			Instantiate(Resources.Load("Menus/SuddenDeathTournament"));
			GameObject UIGameObject = GameObject.FindGameObjectWithTag("UI");
			// The ad state changes only when an object tagged UI exists.
			if (UIGameObject != null)
			{
				AdConstants.currentState = AdConstants.States.OnMainMenu;
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

			}
		} else if( state == MenuState.WORLDCUP_MENU ){
            // A knockout match number of 0 opens the group stage; any other value opens the
            // knockouts.
            if (GameConstants.wcknockoutMatch == 0)
            {
                Instantiate(Resources.Load("Menus/wcGroupStage"));
            }
            else
            {
                Instantiate(Resources.Load("Menus/wcKnockOuts"));
            }
			GameObject UIGameObject = GameObject.FindGameObjectWithTag("UI");
			if (UIGameObject != null)
			{
				AdConstants.currentState = AdConstants.States.OnMainMenu;
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();

			}
		} else if( state == MenuState.PLAYER_POSTCUSTOM_MENU ){
			Instantiate(Resources.Load("Menus/PostCustomizationMenu"));
		} else if( state == MenuState.PLAYER_GYM_MENU ){
			Instantiate(Resources.Load("Menus/PlayerGymMenu"));
		} else if (state == MenuState.CAREER_MENU)
        {
            Instantiate(Resources.Load("Menus/CareerMenu"));
        } else if (state == MenuState.VERSUS_MENU) {
            Instantiate(Resources.Load("SubMenus/VersusMenu3d"));
        }
        else if( state == MenuState.WCKNOCKOUTS){
			Instantiate(Resources.Load("Menus/wcKnockOuts"));
		}
        else if(state == MenuState.LANGUAGE_MENU)
        {
            // Unlike the main menu branch, this opens the profile menu whatever the player name
            // is, and keeps this object.
            if (BackgroundMusicController.instance.PlayerProfileMenu != null)
            {
                Instantiate(BackgroundMusicController.instance.PlayerProfileMenu);
            }
            else
            {
                Instantiate(Resources.Load("Menus/PlayerProfileMenu"));
            }
        }
        else{
            // Every state not matched above, such as TOURNAMENT_MENU, behaves like MAIN_MENU.
            if (GameConstants.getPlayerName() == string.Empty)
            {
                if (BackgroundMusicController.instance.PlayerProfileMenu != null)
                {
                    Instantiate(BackgroundMusicController.instance.PlayerProfileMenu);
                }
                else
                {
                    Instantiate(Resources.Load("Menus/PlayerProfileMenu"));
                }
                Destroy(transform.root.gameObject);
            }
            else
            {
                Instantiate(Resources.Load("Menus/MainMenu"));
            }
		}
	}      
}
