// Stands in for the security controller's HTTP interface (/irapi/): a device that can't be had here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using DorsaRio.DTO;
using DorsaRio.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Controller
{
    /// <summary>
    /// Serves the /irapi/ routes that Hardware calls on http://{ip address}:80/, from a site, and carries
    /// out the controls on the site's areas, doors, inputs and outputs.
    /// </summary>
    public class ControllerServer : IDisposable
    {
        private const int DoorLockBits = (int)(DoorPublicState.Unlocked | DoorPublicState.Locked | DoorPublicState.LockedOut);

        private readonly Site _site;
        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly Dictionary<string, DateTime> _sessions = new Dictionary<string, DateTime>();
        private readonly Dictionary<string, long> _changedAt = new Dictionary<string, long>();
        private readonly Dictionary<string, List<ActivityProgressMessage>> _activities = new Dictionary<string, List<ActivityProgressMessage>>();
        private TaskCompletionSource<bool> _changed = NewSignal();

        /// <summary>
        /// The update time of the latest change; a poll since 0 or none asks for every current state.
        /// </summary>
        private long _updateTime = 1;

        public ControllerServer(string ipAddress, Site site)
        {
            _site = site;
            _listener.Prefixes.Add($"http://{ipAddress}:80/");
        }

        public void Start()
        {
            _listener.Start();
            _ = Task.Run(Listen);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private static TaskCompletionSource<bool> NewSignal()
        {
            return new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private async Task Serve(HttpListenerContext context)
        {
            int status;
            object reply;
            try
            {
                var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
                (status, reply) = await Route(context.Request.HttpMethod, context.Request.Url.AbsolutePath, context.Request.Headers["Session-ID"], body);
            }
            catch (JsonException ex)
            {
                (status, reply) = (400, ex.Message);
            }

            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private async Task<(int, object)> Route(string method, string path, string sessionHeader, string body)
        {
            var parts = path.Trim('/').Split('/');
            if (parts[0] != "irapi")
            {
                return (404, null);
            }

            // A route with an id, such as areas/{id}/state, is matched with the id taken out.
            var id = parts.Length == 4 ? parts[2] : null;
            var route = method + " " + (id == null ? string.Join("/", parts.Skip(1)) : parts[1] + "/{id}/" + parts[3]);

            if (route == "POST monitor/states")
            {
                return LiveSession(sessionHeader) ? await MonitorStates(body) : (401, null);
            }

            lock (_lock)
            {
                if (route == "POST login")
                {
                    return (200, Login(JsonConvert.DeserializeObject<LoginRequestDTO>(body)));
                }
                if (!LiveSession(sessionHeader))
                {
                    return (401, null);
                }

                switch (route)
                {
                    case "GET areas":
                        return (200, new AreasSummaryResponseDTO { Areas = _site.Areas });
                    case "GET doors":
                        return (200, new DoorsSummaryResponseDTO { Doors = _site.Doors });
                    case "GET inputs":
                        return (200, new InputsSummaryResponseDTO { Inputs = _site.Inputs });
                    case "GET outputs":
                        return (200, new OutputsSummaryResponseDTO { Outputs = _site.Outputs });
                    case "GET areas/visible":
                        return (200, _site.Areas.Values.Select(a => new VisibleAreaResponseDTO { ReportingID = a.EntityInfo.ReportingID.ToString(), ID = a.EntityInfo.Id, Name = a.EntityInfo.Name }).ToList());
                    case "GET areas/{id}/arming":
                        return Find(_site.Areas, id, a => a.ArmInfo);
                    case "GET areas/{id}/state":
                        return Find(_site.Areas, id, a => new AreasStateResponseDTO { State = (AreaPublicState)a.CurrentState, Info1 = a.EntityInfo.Name, Info2 = ((AreaPublicState)a.CurrentState).ToString() });
                    case "POST areas/{id}/activity":
                        return Find(_site.Areas, id, a => ControlArea(a, JsonConvert.DeserializeObject<AreasActivityRequestDTO>(body)));
                    case "POST doors/{id}/activity":
                        return Find(_site.Doors, id, d => ControlDoors(new[] { d }, JsonConvert.DeserializeObject<DoorActivityRequestDTO>(body)));
                    case "POST doors/activity":
                        return DoorsActivity(JsonConvert.DeserializeObject<DoorActivityRequestDTO>(body));
                    case "POST inputs/{id}/activity":
                        return Find(_site.Inputs, id, i => ControlInput(i, JsonConvert.DeserializeObject<InputActivityRequestDTO>(body).InputControlType));
                    case "POST outputs/{id}/activity":
                        return Find(_site.Outputs, id, o => ControlOutput(o, JsonConvert.DeserializeObject<OutputActivityRequestDTO>(body).OutputControlType));
                    case "GET users/{id}/byPin":
                        var user = _site.Users.FirstOrDefault(u => u.SecurityPin == id);
                        return user == null ? (404, null) : (200, user);
                    default:
                        return (404, null);
                }
            }
        }

        private static (int, object) Find<T>(Dictionary<string, T> items, string id, Func<T, object> reply)
        {
            return items.TryGetValue(id, out var item) ? (200, reply(item)) : (404, null);
        }

        private LoginResponseDTO Login(LoginRequestDTO login)
        {
            var sessionId = Guid.Empty.ToString();
            if (login.UserName == _site.UserName && login.Password == _site.Password)
            {
                sessionId = Guid.NewGuid().ToString();
                _sessions[sessionId] = DateTime.UtcNow.AddSeconds(_site.SessionSeconds);
            }
            return new LoginResponseDTO { UserID = sessionId };
        }

        private bool LiveSession(string sessionHeader)
        {
            const string prefix = "urn:uuid:";
            lock (_lock)
            {
                return sessionHeader != null && sessionHeader.StartsWith(prefix)
                    && _sessions.TryGetValue(sessionHeader.Substring(prefix.Length), out var end) && end > DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Marks an entity changed and wakes the held state polls; returns the change's update time.
        /// </summary>
        private string Changed(string id)
        {
            _changedAt[id] = ++_updateTime;
            _changed.TrySetResult(true);
            _changed = NewSignal();
            return _updateTime.ToString();
        }

        /// <summary>
        /// Keeps an activity's progress for polling, Running then Success, or Failure with the reason,
        /// prints what was done, and answers with a new activity id.
        /// </summary>
        private ActivityResponse Activity(string control, string user, string failure)
        {
            var activityId = Guid.NewGuid().ToString();
            var last = new ActivityProgressMessage
            {
                Type = failure == null ? ActivityProgressState.Success : ActivityProgressState.Failure,
                Message = failure ?? control + " done",
                Current = 2,
                Total = 2
            };
            _activities[activityId] = new List<ActivityProgressMessage>
            {
                new ActivityProgressMessage { Type = ActivityProgressState.Running, Message = control, Current = 1, Total = 2 },
                last
            };
            Console.WriteLine($"{control} by {user}: {last.Type}{(failure == null ? "" : ", " + failure)}");
            return new ActivityResponse { Response = new ResultMessage { Result = "OK", Message = "Activity started" }, ActivityId = activityId };
        }

        private ActivityResponse ControlArea(Area area, AreasActivityRequestDTO request)
        {
            var control = request.AreaControlType;
            var user = _site.UserName;
            string failure = null;

            if (request.ExecuteAsOtherUser)
            {
                var permission = control == AreaControlTypes.Disarm ? "Disarm" : "Arm";
                var other = _site.Users.FirstOrDefault(u => u.SecurityPin == request.OtherUserPIN);
                user = other?.Name ?? "an unknown PIN";
                if (other == null)
                {
                    failure = "no user has that PIN";
                }
                else if (!other.Permissions.Any(p => p.Item == permission && p.Allow))
                {
                    failure = $"{other.Name} lacks the {permission} permission";
                }
            }

            var areas = request.ControlAll ? _site.Areas.Values.ToList() : new List<Area> { area };
            if (failure == null && request.SealCheck && control != AreaControlTypes.Disarm)
            {
                var active = areas.SelectMany(a => a.AssociatedInputs ?? new List<object>()).Select(i => _site.Inputs[i.ToString()])
                    .FirstOrDefault(i => (i.CurrentState & (int)(InputPublicState.Active | InputPublicState.Isolated)) == (int)InputPublicState.Active);
                failure = active == null ? null : $"input {active.EntityInfo.Name} is active";
            }

            if (failure == null)
            {
                var state = control == AreaControlTypes.Arm ? AreaPublicState.Armed | AreaPublicState.AwayArm
                    : control == AreaControlTypes.ArmStay ? AreaPublicState.Armed | AreaPublicState.StayArm
                    : control == AreaControlTypes.ArmSleep ? AreaPublicState.Armed | AreaPublicState.SleepArm
                    : AreaPublicState.Disarmed;
                foreach (var a in areas)
                {
                    a.CurrentState = (int)state;
                    a.LastStateChangeTime = Changed(a.EntityInfo.Id);
                }
            }

            return Activity($"{control} area {string.Join(", ", areas.Select(a => a.EntityInfo.Name))}", user, failure);
        }

        private (int, object) DoorsActivity(DoorActivityRequestDTO request)
        {
            if (request.Type == IRApiActivityType.SendUserDuress)
            {
                return (200, Activity("User duress", _site.UserName, null));
            }
            if (request.Type == IRApiActivityType.ControlDoor && request.ControlAll)
            {
                return (200, ControlDoors(_site.Doors.Values, request));
            }
            return (400, null);
        }

        private ActivityResponse ControlDoors(IEnumerable<Door> doors, DoorActivityRequestDTO request)
        {
            var control = request.DoorControlType;
            foreach (var door in doors)
            {
                var state = door.CurrentState;
                var lockState = control == DoorControlTypes.Lock || control == DoorControlTypes.Reinstate ? (int)DoorPublicState.Locked
                    : control == DoorControlTypes.Unlock || control == DoorControlTypes.TimedUnlock ? (int)DoorPublicState.Unlocked
                    : control == DoorControlTypes.Lockout ? (int)(DoorPublicState.Locked | DoorPublicState.LockedOut)
                    : control == DoorControlTypes.ToggleLock ? (int)((state & (int)DoorPublicState.Unlocked) != 0 ? DoorPublicState.Locked : DoorPublicState.Unlocked)
                    : state & DoorLockBits;
                state = (state & ~DoorLockBits) | lockState;
                if (control == DoorControlTypes.Open)
                {
                    state ^= (int)(DoorPublicState.Open | DoorPublicState.Closed);
                }
                if (control == DoorControlTypes.MuteHeldResponse)
                {
                    state |= (int)DoorPublicState.HeldResponseMuted;
                }
                door.CurrentState = state;
                door.LastStateChangeTime = Changed(door.EntityInfo.Id);

                if (control == DoorControlTypes.TimedUnlock)
                {
                    _ = Task.Delay(TimeSpan.FromSeconds(request.TimeSecs)).ContinueWith(_ =>
                    {
                        lock (_lock)
                        {
                            ControlDoors(new[] { door }, new DoorActivityRequestDTO { DoorControlType = DoorControlTypes.Lock });
                        }
                    });
                }
            }
            return Activity($"{control} door {string.Join(", ", doors.Select(d => d.EntityInfo.Name))}", _site.UserName, null);
        }

        private ActivityResponse ControlInput(Input input, InputControlTypes control)
        {
            if (control != InputControlTypes.StartSoakTest)
            {
                input.CurrentState = control == InputControlTypes.Isolate
                    ? input.CurrentState | (int)InputPublicState.Isolated
                    : input.CurrentState & ~(int)InputPublicState.Isolated;
                input.LastStateChangeTime = Changed(input.EntityInfo.Id);
            }
            return Activity($"{control} input {input.EntityInfo.Name}", _site.UserName, null);
        }

        private ActivityResponse ControlOutput(Output output, OutputControlTypes control)
        {
            var on = control == OutputControlTypes.On || (control == OutputControlTypes.Toggle && (output.CurrentState & (int)OutputPublicState.On) == 0);
            output.CurrentState = (int)(on ? OutputPublicState.On : OutputPublicState.Off);
            output.LastStateChangeTime = Changed(output.EntityInfo.Id);
            return Activity($"{control} output {output.EntityInfo.Name}", _site.UserName, null);
        }

        /// <summary>
        /// Answers a list of poll requests: an activity's progress, or the state changes of the watched
        /// state types, held until something changes or the site's poll time passes.
        /// </summary>
        private async Task<(int, object)> MonitorStates(string body)
        {
            var requests = JArray.Parse(body);
            var activity = requests.FirstOrDefault(r => (string)r["RequestType"] == nameof(RequestType.ActivityProgress));
            if (activity != null)
            {
                lock (_lock)
                {
                    return Progress(activity.ToObject<MonitorActivityStatesRequestDTO>());
                }
            }

            var watched = requests.Select(r => r.ToObject<MonitorStatesRequestDTO>()).Where(r => r.RequestType == RequestType.MonitorEntityStates).ToList();
            var deadline = Task.Delay(_site.PollMilliseconds);
            while (true)
            {
                Task changed;
                lock (_lock)
                {
                    var states = watched.SelectMany(r => StatesSince(r.InputData)).ToList();
                    if (states.Count > 0 || deadline.IsCompleted)
                    {
                        return (200, new MonitorStatesResponseDTO
                        {
                            Id = watched.FirstOrDefault()?.Id,
                            Result = new MonitorEntityStatesResult { UpdateTime = _updateTime.ToString(), StateData = states }
                        });
                    }
                    changed = _changed.Task;
                }
                await Task.WhenAny(changed, deadline);
            }
        }

        private IEnumerable<UpdatedState> StatesSince(MonitorEntityStates request)
        {
            long.TryParse(request.TimeSinceUpdate, out var since);
            var entities = request.StateType == StateType.AreaState ? _site.Areas.Values.Select(a => (a.EntityInfo, a.CurrentState, ((AreaPublicState)a.CurrentState).ToString()))
                : request.StateType == StateType.DoorState ? _site.Doors.Values.Select(d => (d.EntityInfo, d.CurrentState, ((DoorPublicState)d.CurrentState).ToString()))
                : request.StateType == StateType.InputState ? _site.Inputs.Values.Select(i => (i.EntityInfo, i.CurrentState, ((InputPublicState)i.CurrentState).ToString()))
                : request.StateType == StateType.OutputState ? _site.Outputs.Values.Select(o => (o.EntityInfo, o.CurrentState, ((OutputPublicState)o.CurrentState).ToString()))
                : Enumerable.Empty<(EntityInfo, int, string)>();

            return entities
                .Where(e => since == 0 || (_changedAt.TryGetValue(e.Item1.Id, out var at) && at > since))
                .Select(e => new UpdatedState { Id = e.Item1.Id, ReportingId = e.Item1.ReportingID, StateValue = e.Item2, PublicState = e.Item2, Info1 = e.Item1.Name, Info2 = e.Item3 });
        }

        private (int, object) Progress(MonitorActivityStatesRequestDTO request)
        {
            if (!_activities.TryGetValue(request.InputData.ActivityId ?? string.Empty, out var messages))
            {
                return (404, null);
            }

            // Message ids are their numbers from 1; those the client lists as received are not sent again.
            var received = (request.InputData.ReceivedMsgs ?? string.Empty).Split(',');
            return (200, new MonitorActivityStatesResponseDTO
            {
                Id = request.Id,
                Result = new ActivityMonitorRequestResult
                {
                    ActivityId = request.InputData.ActivityId,
                    AllSentMsgIds = string.Join(",", Enumerable.Range(1, messages.Count)),
                    Messages = messages.Where((m, i) => !received.Contains((i + 1).ToString())).ToList()
                }
            });
        }
    }
}
