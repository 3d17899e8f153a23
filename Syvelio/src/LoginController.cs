/*
 * Drives the login screen: Start copies LoginModel's stored credentials into the input fields,
 * shows the current version and builds one server toggle per entry in LoginModule.serverEntryList,
 * so that list must be filled before this component starts. Choosing a toggle writes its index to
 * LoginModule.selectedServer. gatewayLogin saves the fields back to LoginModel, records the
 * selected server's ID when there is one, then asks GatewayManager to log in.
 */
using UnityEngine;
using Syvelio.Common;
using Syvelio.Game;
using UnityEngine.UI;
using System;
using ICSharpCode.SharpZipLib.Zip;
using Syvelio.Util;

public class LoginController : MonoBehaviour {

    private enum eMaleHeadImageType
    {
        MaleHeadImageType_One = 1,
        MaleHeadImageType_Two = 2,
        MaleHeadImageType_Three = 3,
        MaleHeadImageType_Four = 4,
    }
    private enum eRoleGenderType
    {
        RoleGenderType_None = 0,
        RoleGenderType_Male = 1,
        RoleGenderType_FeMale = 2,
    }

    public Button registerButton;
    public Button gatewayLoginButton;

    public InputField accountTypeInput;
    public InputField accountInput;
    public InputField passwordInput;
    public InputField uidInput;
    public InputField tokenInput;

    public Text versioDisplay;

    // server entry list
    public Transform serverEntryListContainer;
    public GameObject serverEntryTemplate;

    private static Action<bool> gr;

    private void Awake()
    {

    }

    private void OnDestroy()
    {

    }

    void Start () {

        AudioManager.Instance.SetState("Music", "Login");

        uidInput.text = TSingleton<LoginModel>.Instance.OpenID;
        tokenInput.text = TSingleton<LoginModel>.Instance.Token;

        accountTypeInput.text = "0";
        accountInput.text = TSingleton<LoginModel>.Instance.Account;
         passwordInput.text = TSingleton<LoginModel>.Instance.Password;



        // version
        versioDisplay.text = "版本: " + TSingleton<VersionManager>.Instance.CurrentVersionString;
        Debug.Log("version  = " + TSingleton<VersionManager>.Instance.CurrentVersionString);

        // servers



        InitServerEntryList();

        // 默认选择第一个服务器。
        LoginModule.Instance.selectedServer = 0;
        Debug.Log("默认选择外网服务器 = " + LoginModule.Instance.selectedServer);

    }

    /// <summary>
    /// Creates one copy of serverEntryTemplate per server, all in the container's ToggleGroup so
    /// only one stays on. The entry at position selectedServer is switched on, which fires its
    /// listener and calls OnServerToggle with that index. Start then resets selectedServer to 0
    /// without changing which toggle is on.
    /// </summary>
    private void InitServerEntryList()
    {
        ToggleGroup toggleGroup = serverEntryListContainer.GetComponent<ToggleGroup>();

        for (Int32 i = 0; i < LoginModule.Instance.serverEntryList.Count; i++)
        {
            // A for loop shares one variable across iterations, so each lambda captures this copy;
            // capturing i would make every toggle report the list count.
            Int32 index = i;
            GameServer server = LoginModule.Instance.serverEntryList[i];
            GameObject go = (GameObject)Instantiate(serverEntryTemplate.gameObject);
            go.SetActive(true);
            go.transform.SetParent(serverEntryListContainer.transform, false);

            Toggle toggle = go.GetComponent<Toggle>();
            toggle.group = toggleGroup;
            toggle.onValueChanged.AddListener((isOn) => {
                if (isOn)
                {
                    OnServerToggle(index);
                }

            });

            // The template needs a child named nameText that has a Text component, or this line
            // throws.
            Text nameText = go.transform.FindChild("nameText").GetComponent<Text>();
            nameText.text = server.name;

            if (LoginModule.Instance.selectedServer == i)
            {
                toggle.isOn = true;
            }
        }


    }

    public void OnServerToggle(int index)
    {
        LoginModule.Instance.selectedServer = index;
        Debug.Log("selectedServer = " + LoginModule.Instance.selectedServer);
    }

    /// <summary>
    /// The server comes from ServerEntryManager, not the toggle index. With no server selected, the
    /// server ID, zone ID and save are skipped, but the gateway login still runs.
    /// </summary>
    private void gameServerLogin()
    {

        TSingleton<LoginModel>.Instance.OpenID = uidInput.text;
        TSingleton<LoginModel>.Instance.Token = tokenInput.text;
        TSingleton<LoginModel>.Instance.Account = accountInput.text;
        TSingleton<LoginModel>.Instance.Password = passwordInput.text;


        GameServer selectedServer = LoginModule.Instance.GetSelectedEntry();

        if (selectedServer != null)
        {
            TSingleton<GameParam>.Instance.ServerID = selectedServer.serverID.ToString();

            TSingleton<PlatformManager>.Instance.SetZoneID(TSingleton<GameParam>.Instance.ServerID);

            TSingleton<GameParam>.Instance.Save();
        }

        TSingleton<GatewayManager>.Instance.LoginToGateway((success) =>
        {

        });

    }

    public void gatewayLogin() {

    
            gameServerLogin();

    }

    public void RegisterUser()
    {
        string account = uidInput.text;
    }

    /// <summary>
    /// Runs every frame: while isLogin is false the gateway button stays hidden, and nothing here
    /// shows it again.
    /// </summary>
    private void Update()
    {
        if (!LoginModule.Instance.isLogin)
        {
            gatewayLoginButton.gameObject.SetActive(false);
        }
    }
}
