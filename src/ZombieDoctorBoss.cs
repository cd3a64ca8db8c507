/// <summary>
/// The doctor boss, with its own animator controller.
/// </summary>
public class ZombieDoctorBoss : ZombieWalkerSlow
{
	public ZombieDoctorBoss()
	{
		controllerName = "doctorboss";
		hasMirror = false;
		slowdownDistance = 3f;
		dangerLevel = 1000;
	}
}
