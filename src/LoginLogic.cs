/*
 * Base for the channel login flows. startLogin keeps the ServerUI that subclasses use, and the
 * other hooks do nothing or return false until they are overridden.
 */
using UnityEngine;

public class LoginLogic : MonoBehaviour{
	protected ServerUI serverUI;

	public virtual void startLogin(ServerUI pServerUI){
		serverUI = pServerUI;
	}

	public virtual void startEnterWithServerOK(){
	}
	public virtual void startEnterWithServerNotOK(){
	}

	public virtual void requestCertification(){
	}
	
	public virtual void Regid(){
	}
	
	
	public virtual void Saveuserdata(){
	}
	
	public virtual bool Getuserdata() {
		return false;
	}
}
