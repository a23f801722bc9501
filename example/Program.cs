// A calling program: connects to a controller, prints its site, unlocks the first door, arms the
// first area and prints the state changes and activity progress for a few seconds.
using System;
using System.Linq;
using System.Threading.Tasks;
using DorsaRio;
using DorsaRio.Entity;
using Example;

if (args.Length < 3)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <ip address> <user name> <password>");
    return 1;
}

// Hardware is given the address, user name and password from the command line, this program's
// console log, and flags for all four state types so that area, door, input and output changes are
// all watched. The using block disposes it after the five-second wait.
using (var hardware = new Hardware(args[0], args[1], args[2], new ConsoleLog(),
    MonitorRequired.AreaState | MonitorRequired.DoorState | MonitorRequired.InputState | MonitorRequired.OutputState, "example"))
{
    // SystemReady is read straight after construction. If it is false, the program prints a line
    // and exits with code 1 without touching the site.
    if (!hardware.SystemReady)
    {
        Console.WriteLine("Not logged in");
        return 1;
    }

    // Each state change carries the entity's id and two info fields, which are printed as they
    // arrive.
    hardware.MonitorUpdated += (sender, e) => Console.WriteLine($"State of {e.data.Info1} ({e.data.Id}): {e.data.Info2}");
    // The null check on Messages means an activity update that has no message list prints nothing.
    hardware.ActivityUpdated += (sender, e) => e.Messages?.ForEach(m => Console.WriteLine($"Activity on {e.UnityIdentifier}: {m.Type} {m.Message}"));

    foreach (var area in hardware.HardwareAreas.Areas.Values)
    {
        // CurrentState is a plain int, so it is cast to the matching state enum to print the state
        // by name.
        Console.WriteLine($"Area {area.EntityInfo.Id} {area.EntityInfo.Name}: {(AreaPublicState)area.CurrentState}");
    }
    foreach (var door in hardware.HardwareDoors.Doors.Values)
    {
        Console.WriteLine($"Door {door.EntityInfo.Id} {door.EntityInfo.Name}: {(DoorPublicState)door.CurrentState}");
    }
    foreach (var input in hardware.HardwareInputs.Inputs.Values)
    {
        Console.WriteLine($"Input {input.EntityInfo.Id} {input.EntityInfo.Name}: {(InputPublicState)input.CurrentState}");
    }
    foreach (var output in hardware.HardwareOutputs.Outputs.Values)
    {
        Console.WriteLine($"Output {output.EntityInfo.Id} {output.EntityInfo.Name}: {(OutputPublicState)output.CurrentState}");
    }

    // First() throws if the site has no doors, and the same holds for areas below.
    var doorId = hardware.HardwareDoors.Doors.Keys.First();
    var unlock = await hardware.SetDoorActivity(doorId, new IRApiControlDoor { DoorControlType = DoorControlTypes.Unlock });
    // With ?., a null reply prints an empty activity id instead of throwing.
    Console.WriteLine($"Unlock door {doorId}: activity {unlock?.ActivityId}");

    var areaId = hardware.HardwareAreas.Areas.Keys.First();
    var arm = await hardware.SetAreaActivity(areaId, new IRApiControlArea { AreaControlType = AreaControlTypes.Arm });
    Console.WriteLine($"Arm area {areaId}: activity {arm?.ActivityId}");

    // The five-second wait lets the state and activity events print before the Hardware is
    // disposed.
    await Task.Delay(TimeSpan.FromSeconds(5));
}
return 0;
