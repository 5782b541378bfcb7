/*
 * Drives the role-picking step of the guide: the player confirms or randomizes a name, then taps
 * one of the heroes, which slides forward while the others step back, and then confirms the
 * choice. Name and role requests go through GuideRequester, and the replies come back as GameData
 * events registered in OnEnable, which switch panels or call GoGame. currentIndex and showed
 * together hold the selection state shared by chooseHero, cancelChoose, the delayed effect
 * coroutine and drag rotation.
 */
using UnityEngine;
using System.Collections;

public class ChooseAvatar : MonoBehaviour
{
    public GameObject characters;
    public GameObject[] rolePanels;
    public GameObject chooseEffect;

    public GameObject root;
    public ClickChooseCharacter clickChoose;
    public GameObject note;
    public ClickChangeCharacter changeCharacter;

    public Transform[] choosedTrans;
    public Transform[] waitingTrans;
    public GameObject roleCamera;

    /// <summary>
    /// -2 means no hero has been picked yet; cancelChoose sets -1, so the first-pick layout in
    /// chooseHero runs only once.
    /// </summary>
    private int currentIndex = -2;
    /// <summary>
    /// Resting yaw in degrees that cancelChoose restores, indexed by hero index 0 to 2.
    /// </summary>
    private float[] rotations = new float[] { 342f, 356.7f, 13.39f };
    public HeroStandBy[] heros;
    public GameObject inputPart;
    public GameObject chooseButtons;
    public ClickChooseCharacter clickChooser;
    void OnEnable()
    {
        FingerGestures.OnDragMove += rotateHero;
        PopViewManager.uiRoot = root;
        GuideMananger.Instance.ShowGuide();
        // If the name is not set yet, the characters and note are shown and the name input is
        // hidden.
        if (!GuideMananger.Instance.IsSetName())
        {
            characters.SetActive(true);
            note.SetActive(true);
            inputPart.SetActive(false);
        }
        GuideMananger.Instance.ActionTarget = gameObject;
        // Each handler registered here is removed in OnDisable, so replies only reach an enabled
        // chooser.
        GameData.singleTon().registerEvent(CommandName.GuideComfigName, comfigNameDone);
        GameData.singleTon().registerEvent(CommandName.GuideGetRandomName, randomName);
        GameData.singleTon().registerEvent(CommandName.GuideChooseRole, chooseRoleDone);
    }
    void OnDisable()
    {
        FingerGestures.OnDragMove -= rotateHero;
        GameData.singleTon().unregisterEvent(CommandName.GuideComfigName, comfigNameDone);
        GameData.singleTon().unregisterEvent(CommandName.GuideGetRandomName, randomName);
        GameData.singleTon().unregisterEvent(CommandName.GuideChooseRole, chooseRoleDone);
    }
    void Start()
    {
        clickChooser.clickEvent+=chooseByTrans;
        GuideRequester.requestGetRoles();
    }

    void randomName()
    {
        UILabel playerInput = inputPart.GetComponentInChildren<UILabel>();
        if (playerInput != null)
        {
            playerInput.text = GameData.singleTon().RandomName;
        }
    }

    void chooseRoleDone()
    {
        GoGame();
    }

    /// <summary>
    /// Starts two 1.5 s linear tweens on roleCamera that share one point: the second waiting slot's
    /// x, the camera's own y and a z of -2.5. The first passes that point as a look target, and the
    /// second uses it as the destination and calls GoGame when done.
    /// </summary>
    public void CameraAnimation()
    {

        Camera roleCam = roleCamera.GetComponent<Camera>();
        roleCam.camera.clearFlags = CameraClearFlags.SolidColor;
        roleCam.camera.backgroundColor = new Color(1f, 1f, 1f, 0.5f);
        Vector3 vec = new Vector3(waitingTrans[1].position.x, roleCamera.transform.position.y, -2.5f);
        Hashtable ht = iTween.Hash("looktarget", vec, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject);
        iTween.MoveTo(roleCamera, ht);

        ht = iTween.Hash("position", vec, "time", 1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "GoGame", "oncompletetarget", gameObject);
        iTween.MoveTo(roleCamera, ht);
    }
    void comfigNameDone()
    {

        characters.SetActive(true);
        note.SetActive(true);
        inputPart.SetActive(false);
        GuideMananger.Instance.NextSetp();
        GuideMananger.Instance.ShowGuide();
    }
    /// <summary>
    /// Inside a guide scene the root object is told to advance by message; otherwise the waiting
    /// overlay is shown and the enter-game request is sent. In both cases the guide step is
    /// advanced.
    /// </summary>
    void GoGame()
    {
        if (transform.root.gameObject.GetComponent<GuideScene>() != null)
        {
            transform.root.gameObject.SendMessage("NextStep");
        }
        else
        {
            PopViewManager.showWaiting(true);
            CommonDataRequester.requestComeInGame();
        }
        GuideMananger.Instance.NextSetp();
    }

    #region 包含了inputPart的事件
    /// <summary>
    /// Sends the label text as the chosen name; the reply arrives as GuideComfigName, and
    /// comfigNameDone swaps the panels. With no label, the same panel swap happens at once.
    /// </summary>
    void sureInput()
    {
        UILabel playerInput = inputPart.GetComponentInChildren<UILabel>();
        if (playerInput != null)
        {
            GuideRequester.requestComfigName(playerInput.text);
        }
        else
        {
            characters.SetActive(true);
            note.SetActive(true);
            inputPart.SetActive(false);
            GuideMananger.Instance.NextSetp();
            GuideMananger.Instance.ShowGuide();
        }
    }
    void randomNameMessage()
    {
        GuideRequester.requestRandomName();
    }
    #endregion

    /// <summary>
    /// Sends currentIndex as the chosen role; the reply triggers chooseRoleDone, which calls
    /// GoGame.
    /// </summary>
    void sureChooseRole()
    {
        GuideRequester.requestChooseRole(currentIndex);
        PopViewManager.showWaiting(true);
    }


    private void chooseByTrans(Transform pTrans)
    {
        for (int i = 0; i < heros.Length; i++)
        {
            if (pTrans == heros[i].transform)
            {
                chooseHero(i);
                break;
            }
        }
    }
    private bool showed;
    private void chooseHero(int pIndex)
    {
        // Hero taps are ignored while the name input is on screen.
        if (inputPart.activeSelf)
        {
            return;
        }
        Debugger.print(" showed !!! :: " + showed);
        // Tapping the already selected hero only plays its action; tapping another hero first
        // sends the current one back.
        if (showed)
        {
            if (currentIndex != pIndex)
            {
                cancelChoose();
            }
            else
            {
                heros[pIndex].actSomething();
                return;
            }
        }
        showed = true;
        // Trace: the first tap on hero 1 moves heroes 0 and 2 to their waiting slots and hero 1 to
        // choosedTrans[1]. Later picks skip this because cancelChoose leaves currentIndex at -1.
        if (currentIndex == -2)
        {
            for (int i = 0; i < heros.Length; i++)
            {
                if (i != pIndex)
                {
                    iTween.MoveTo(heros[i].gameObject, waitingTrans[i].position, 0.5f);
                }
            }
        }
        currentIndex = pIndex;
        iTween.MoveTo(heros[currentIndex].gameObject, choosedTrans[pIndex].position, 0.5f);
        if (chooseEffect != null)
        {
            Destroy(chooseEffect);
        }
        // The buttons and a new selection effect appear after 0.5 s, the same time the move tween
        // takes.
        StartCoroutine(delayShowChooseButtons());
        heros[pIndex].actSomething();
        for (int i = 0; i < rolePanels.Length; i++)
        {
            if (currentIndex == i)
            {
                rolePanels[i].SetActive(true);
            }
            else
            {
                rolePanels[i].SetActive(false);
            }
        }
    }
    private void cancelChoose()
    {
        showed = false;
        if (chooseEffect != null)
        {
            chooseEffect.SetActive(false);
        }
        chooseButtons.SetActive(false);
        iTween.MoveTo(heros[currentIndex].gameObject, waitingTrans[currentIndex].position, 0.5f);
        heros[currentIndex].transform.rotation = Quaternion.Euler(0, rotations[currentIndex], 0);
        currentIndex = -1;
    }
    private IEnumerator delayShowChooseButtons()
    {
        // currentIndex is read after the wait, so the effect attaches to whichever hero is
        // selected when it fires.
        yield return new WaitForSeconds(0.5f);
        chooseButtons.SetActive(true);
        chooseEffect = (GameObject)Instantiate(Resources.Load("Effects/prefab/selection_Eff/eff_elements/select_eff_newplayer"));
        chooseEffect.transform.parent = heros[currentIndex].transform;
        chooseEffect.transform.localPosition = new Vector3(0, 0, 0);
        chooseEffect.SetActive(true);
        chooseEffect.transform.position = heros[currentIndex].transform.position;
    }
    private void StartChoose()
    {
        clickChoose.enabled = true;
    }

    private void rotateHero(Vector2 fingerPos, Vector2 delta)
    {
        if (!showed)
        {
            return;
        }
        // The yaw change is -deltaTime * delta.x * 80 degrees: a 10-pixel drag in a 0.02 s frame
        // turns the hero by -16 degrees.
        heros[currentIndex].transform.Rotate(0, -Time.deltaTime * delta.x * 80, 0);
    }
}
