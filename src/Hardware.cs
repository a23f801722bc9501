using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using DorsaRio.DTO;
using DorsaRio.DTO.Base;
using DorsaRio.Entity;
using DorsaRio.EventArg;

using Lcd.Logging.Abstractions;

using DorsaRio.Service;

namespace DorsaRio
{
	public class Hardware : IDisposable
	{
		#region Constants

		public const string ApiVersion = "1";

		#endregion Constants

		#region Events

		/// <summary>
		/// This occurs when a monitor state has been updated.
		/// </summary>
		public event EventHandler<DorteVioMonitorEventArgs> MonitorUpdated;

		/// <summary>
		/// This occurs when an IR activity is completed.
		/// </summary>
		public event EventHandler<DorteVioActivityEventArgs> ActivityUpdated;

		/// <summary>
		/// This occurs when the ready state of the system changes.
		/// </summary>
		public event EventHandler<DorteVioReadyEventArgs> ReadyUpdated;

		/// <summary>
		/// This is to indicate to the IR UI from the IR server user not authorised/SessionId has expired
		/// i.e. for the user session
		/// </summary>
		public event EventHandler<EventArgs> UserNotAuthorised;

		#endregion Events

		#region Fields

		private ILog _log;
		private string _sessionId = string.Empty;
		private int _debugLevel;
		private bool _debugEnabled;
		private readonly object _monitorLock = new object();

		private ConcurrentDictionary<string, MonitoredActivity> _monitoredActivity;

		private string _baseUrl;
		private string _serverUrl;
		private string _endpointVersion;

		private string _username;
		private string _password;
		private bool _readySystem;
		private HttpClient _client;

		/// <summary>
		/// The lock guards setting this flag, which is cleared when the poll loop exits.
		/// </summary>
		private bool alreadyPolling = false;

		private CancellationTokenSource _activityMonitorCancellationTokenSource = new CancellationTokenSource();
		public CancellationTokenSource pollCancellationTokenSource = new CancellationTokenSource();

		/// <summary>
		/// "0" asks for the full state on the first poll. After each successful poll it holds the
		/// server's UpdateTime.
		/// </summary>
		private string _lastUpdateTime = "0";
		private List<UpdateMonitorRequest> _monitorList;

		private AreasSummaryResponseDTO _hwAreas;
		private DoorsSummaryResponseDTO _hwDoors;
		private InputsSummaryResponseDTO _hwInputs;
		private OutputsSummaryResponseDTO _hwOutputs;
		private int _loginTry;

		#endregion Fields

		#region Properties

		public int DebugLevel
		{
			get { return _debugLevel; }
			set
			{
				_debugLevel = value;
			}
		}

		public bool DebugEnabled
		{
			get { return _debugEnabled; }
			set
			{
				_debugEnabled = value;
			}
		}

		public string SessionId
		{
			get { return _sessionId; }
			set { _sessionId = value; }
		}

		public string Username
		{
			get { return _username; }
			set
			{
				// New credentials reset the retry count, so they get the full set of login
				// attempts.
				_loginTry = 0;
				_username = value;
			}
		}

		public string Password
		{
			get { return _password; }
			set
			{
				_loginTry = 0;
				_password = value;
			}
		}

		public bool SystemReady
		{
			get { return _readySystem; }
			protected set
			{
				// ReadyUpdated is raised only when the value actually changes.
				if (_readySystem == value)
				{
					return;
				}

				_readySystem = value;

				ReadyUpdated?.Invoke
				(
					this,
					new DorteVioReadyEventArgs
					{
						Ready = _readySystem
					}
				);
			}
		}

		public List<UpdateMonitorRequest> MonitorList => _monitorList;

		public AreasSummaryResponseDTO HardwareAreas => _hwAreas;

		public DoorsSummaryResponseDTO HardwareDoors => _hwDoors;

		public InputsSummaryResponseDTO HardwareInputs => _hwInputs;

		public OutputsSummaryResponseDTO HardwareOutputs => _hwOutputs;

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Create the hardware object.
		/// </summary>
		/// <param name="ipaddress">The hardware IP address</param>
		/// <param name="username">The username used for accessing the hardware</param>
		/// <param name="password">The password used for accessing the hardware</param>
		/// <param name="log">An instance of a class implementing ILog</param>
		public Hardware(
			string ipaddress,
			string username,
			string password,
			ILog log
		)
		{
			if (log == null)
			{
				throw new ArgumentNullException(nameof(log), "Log cannot be null");
			}

			this._log = log;

			// This overload only configures the client. It does not log in, fetch summaries or
			// start polling.
			var reconnectReq = new ReConnectRequestDTO {
				IPAddress = ipaddress,
				UserName = username,
				Password = password,
			};

			ReInitHardware(reconnectReq);

			// The list is created after ReInitHardware, so it is empty whatever ReInitHardware
			// left in place.
			_monitorList = new List<UpdateMonitorRequest>();
		}

		/// <summary>
		/// Create the hardware object.
		/// </summary>
		/// <param name="ipaddress">The hardware IP address</param>
		/// <param name="username">The username used for accessing the hardware</param>
		/// <param name="password">The password used for accessing the hardware</param>
		/// <param name="log">An instance of a class implementing ILog</param>
		/// <param name="statestomonitor">One or more MonitorRequired flags selecting the state types to monitor.</param>
		public Hardware(
			string ipaddress,
			string username,
			string password,
			ILog log,
			MonitorRequired statestomonitor,
			string montorUniqueId
		)
		{

			if (log == null)
			{
				throw new ArgumentNullException(nameof(log), "Log cannot be null");
			}

			this._log = log;
			_baseUrl = ipaddress;
			_username = username;
			_password = password;

			_serverUrl = "http://" + _baseUrl;
			_endpointVersion = "/irapi/";
			// BuildHttpClient reads Timeout in seconds, so 500 gives a timeout of 8 minutes 20
			// seconds.
			_client = BuildHttpClient(new ClientConfigDTO
			{
				Address = new Uri(_serverUrl),
				Timeout = 500
			});

			_loginTry = 0;
			_readySystem = false;

			_monitoredActivity = new ConcurrentDictionary<string, MonitoredActivity>();

			// The constructor blocks until login and the summary fetch finish. Task.Run keeps the
			// awaited calls off the caller's synchronisation context while it waits.
			Task.Run(Login).GetAwaiter().GetResult();

			_monitorList = new List<UpdateMonitorRequest>();

			UpdateMonitorlist(statestomonitor, montorUniqueId);

			Task.Run(UpdateGeneral).GetAwaiter().GetResult();

			// Polling starts only when the address parses as an IP literal. A host name still gets
			// a client and a login, but is never polled.
			if (IPAddress.TryParse(_baseUrl, out _) == true)
			{
				if (_monitorList.Count > 0)
				{
					// If updates are required start polling the controller
					_ = Task.Run(PollData, pollCancellationTokenSource.Token);
				}
			}
			else
			{
				Log(1, "IP Address is not valid, cannot start monitoring");
			}

		}

		#endregion Constructors

		#region Method (non public)

		/// <summary>
		/// Levels below 4 are cast straight to LogEventLevel. Levels 4 and above all log as
		/// Detailed.
		/// </summary>
		private void Log(int level, string message)
		{
			if (level < 4)
			{
				_log.Event((LogEventLevel)level, message);

				return;
			}

			_log.Event(LogEventLevel.Detailed, message);
		}

		private async Task PollData()
		{
			// Because the same token was given to Task.Run, cancellation here ends the task as
			// cancelled rather than faulted.
			pollCancellationTokenSource.Token.ThrowIfCancellationRequested();
			await MonitorEntityStates();
		}

		private async Task RestartPollData()
		{
			Log(1, "poll started");
			pollCancellationTokenSource.Token.ThrowIfCancellationRequested();
			await MonitorEntityStates();
		}

		private void UpdateSessionId(string sessionId)
		{
			SessionId = sessionId;
		}

		#endregion Method (non public)

		#region Method (public)

		/// <summary>
		/// Builds a new http client.
		/// </summary>
		/// <param name="config">The <see cref="ClientConfigDTO"/> making up the config for the client.</param>
		public HttpClient BuildHttpClient(ClientConfigDTO config)
		{
			var handler = new HttpClientHandler();

			// The handler neither stores nor sends cookies, so no state is carried between
			// requests by cookies.
			handler.UseCookies = false;
			var client = new HttpClient(handler);

			client.BaseAddress = config.Address;
			// Timeout is taken as a number of seconds.
			client.Timeout = TimeSpan.FromSeconds(config.Timeout);

			return client;
		}

		/// <summary>
		/// Reinit the Hardware object with a new IP address.
		/// Use this method if the hardware is not connected and you want to connect to a new IP address.
		/// </summary>
		/// 
		public Task ReInitHardware(ReConnectRequestDTO request, List<UpdateMonitorRequest> monitorList = null) // So that when subscribeList is changed monitor can get the updates
		{
			// Set new ipaddress and create a new http client
			_baseUrl = request.IPAddress;
			_username = request.UserName;
			_password = request.Password;

			_serverUrl = "http://" + _baseUrl;
			_endpointVersion = "/irapi/";
			// The old client is disposed before being replaced. Requests still in flight on it can
			// fail.
			_client?.Dispose();
			_client = BuildHttpClient(new ClientConfigDTO
			{
				Address = new Uri(_serverUrl),
				Timeout = 500
			});

			_loginTry = 0;
			// Going through the property raises ReadyUpdated only if the system was ready before.
			SystemReady = false;

			// A new dictionary drops every tracked activity, and their loops end at their next
			// check.
			_monitoredActivity = new ConcurrentDictionary<string, MonitoredActivity>();

			// A null list keeps the current monitor list.
			if (monitorList != null)
			{
				_monitorList = monitorList;
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Reinit Hardware componet with new values and restart the monitor
		/// </summary>
		/// <param name="request">The Reconnect request data</param>
		/// <returns></returns>
		public async Task<Hardware> ReConnect(ReConnectRequestDTO request)
		{
			// Missing connection details are reported as an authorisation failure and no reconnect
			// is attempted.
			if (string.IsNullOrEmpty(request.IPAddress) || string.IsNullOrEmpty(request.UserName) || string.IsNullOrEmpty(request.Password))
			{
				UserNotAuthorised?.Invoke(this, new DorteVioUserEventArgs() { Username = request.UserName });
				return null;
			}

			// The steps run in order. Polling and activity tracking stop first. Then a new client
			// is built from the request, the user logs in, the summaries are reloaded and polling
			// starts again. Any exception returns null.
			try
			{
				StopMonitor();

				await ReInitHardware(request);
				await Login();
				await UpdateGeneral();
				await RestartMonitor();
				// StopMonitor cancelled the previous activity source. Without a new one, later
				// area activities would start with an already cancelled token and never be
				// tracked.
				_activityMonitorCancellationTokenSource = new CancellationTokenSource();

				// A completed reconnect still returns null when the login did not make the system
				// ready.
				return SystemReady ? this : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Restart the monitor
		/// </summary>
		/// <returns></returns>
		public Task RestartMonitor()
		{
			if (IPAddress.TryParse(_baseUrl, out _) == true)
			{
				Log(1, $"Hardware:::: Cancel Request: {pollCancellationTokenSource.Token.IsCancellationRequested}");
				// The old source was cancelled by StopMonitor. A new one is needed so the
				// restarted loop is not stopped on its first check.
				pollCancellationTokenSource = new CancellationTokenSource();

				if (_monitorList?.Count > 0)
				{
					// If updates are required start polling the controller
					_ = Task.Run(RestartPollData, pollCancellationTokenSource.Token);
				}
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Both sources are only cancelled. Running loops stop at their next check, and this method
		/// does not wait for them.
		/// </summary>
		public void StopMonitor()
		{
			pollCancellationTokenSource?.Cancel();
			_activityMonitorCancellationTokenSource?.Cancel();
		}

		/// <summary>
		/// This method needs to be called after the monitor builder object has been initialized with the key monitoring parameters;
		/// otherwise the monitor will not get the initial lastUpdateId state required for the DorsaRio server to return calls with monitored states
		/// </summary>
		public void UpdateMonitorlist(MonitorRequired stateType, string requestID)
		{
			if ((stateType & MonitorRequired.None) != 0)
			{
				return;
			}

			// Every call rebuilds the list from the flags. Earlier entries are dropped even if a
			// flag is repeated.
			_monitorList.Clear();

			// This TimeSinceUpdate setting of "0" should allow for a fresh list of all the hardware details on first usage
			if ((stateType & MonitorRequired.AreaState) == MonitorRequired.AreaState)
			{
				// Ids are the state type followed by requestID, so one requestID yields up to four
				// distinct entries.
				_monitorList.Add(
					new UpdateMonitorRequest
					{
						Id = "areastate_" + requestID,
						RequestType = RequestType.MonitorEntityStates,
						InputData = new MonitorEntityStates
						{
							StateType = StateType.AreaState,
							TimeSinceUpdate = "0" // By default always set to 0 so that you get all the update states of the area
						}
					}
				);
			}

			if ((stateType & MonitorRequired.DoorState) == MonitorRequired.DoorState)
			{
				_monitorList.Add(
					new UpdateMonitorRequest
					{
						Id = "doorstate_" + requestID,
						RequestType = RequestType.MonitorEntityStates,
						InputData = new MonitorEntityStates
						{
							StateType = StateType.DoorState,
							TimeSinceUpdate = "0" // By default always set to 0 so that you get all the update states of the door
						}
					}
				);
			}

			if ((stateType & MonitorRequired.InputState) == MonitorRequired.InputState)
			{
				_monitorList.Add(
					new UpdateMonitorRequest
					{
						Id = "inputstate_" + requestID,
						RequestType = RequestType.MonitorEntityStates,
						InputData = new MonitorEntityStates
						{
							StateType = StateType.InputState,
							TimeSinceUpdate = "0" // By default always set to 0 so that you get all the update states of the input
						}
					}
				);
			}

			if ((stateType & MonitorRequired.OutputState) == MonitorRequired.OutputState)
			{
				_monitorList.Add(
					new UpdateMonitorRequest
					{
						Id = "outputstate_" + requestID,
						RequestType = RequestType.MonitorEntityStates,
						InputData = new MonitorEntityStates
						{
							StateType = StateType.OutputState,
							TimeSinceUpdate = "0" // By default always set to 0 so that you get all the update states of the output
						}
					}
				);
			}

			Log(1, $"Hardware:::: requesting UpdateMonitorlist count: {_monitorList.Count}");
		}

		/// <summary>
		/// Updates the general configuration of the system.
		/// </summary>
		/// <returns></returns>
		public async Task UpdateGeneral()
		{
			// The summaries are fetched one after another. A failed fetch stores null in place of
			// the earlier summary, and the poll loop skips that summary.
			_hwAreas = await GetAreasSummary();
			_hwDoors = await GetDoorsSummary();
			_hwInputs = await GetInputsSummary();
			_hwOutputs = await GetOutputsSummary();
		}

		#endregion Method (public)

		#region Data (public)

		#region Request (public)

		/// <summary>
		/// User login against the IR system.
		/// This is usually the first call you ever do to the DorteVio Service as a whole. It needs to called 
		/// before you can run any further commands against the system.
		/// </summary>
		public async Task Login()
		{
			try
			{
				var request = new IRequestDTO<LoginRequestDTO>
				{
					Endpoint = "login",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new LoginRequestDTO
					{
						UserName = _username,
						Password = _password
					}
				};

				using (var service = new HttpClientService<LoginRequestDTO, LoginResponseDTO>(_client, null))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					// The login request passes no session id, because none exists until this call
					// succeeds.
					var result = await service.Post(request);
					Log(1, $"{result.StatusCode}");
					if (result.IsSuccess)
					{
						var loginResult = result.Result;
						var sessionId = loginResult.UserID;

						// A successful response whose UserID is the all-zero Guid is treated as no
						// session. A failed response or an exception leaves SystemReady as it was.
						if (sessionId != Guid.Empty.ToString())
						{
							UpdateSessionId(sessionId);
							// A good login resets the retry count, so the next 401 starts counting
							// from 1 again.
							_loginTry = 0;
							SystemReady = true;
							Log(1, "ready to accept hardware commands");
						}
						else
						{
							SystemReady = false;
							Log(1, "system NOT ready - session id is 0");
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log(1, ex.Message);
			}
		}

		/// <summary>
		/// Get the Door summary
		/// </summary>
		/// <returns></returns>
		public async Task<DoorsSummaryResponseDTO> GetDoorsSummary()
		{
			// The result is cached for HardwareDoors, and it is null when the fetch fails.
			_hwDoors = await DoorsSummaryGet();
			return _hwDoors;
		}

		/// <summary>
		/// This is called to return the details and current state of all doors in the system.
		/// </summary>
		private async Task<DoorsSummaryResponseDTO> DoorsSummaryGet()
		{
			try
			{
				var request = new IRequestDTO<DoorsSummaryRequestDTO>
				{
					Endpoint = "doors",
					Version = _endpointVersion,
					ContentType = "application/json"
				};

				using (var service = new HttpClientService<DoorsSummaryRequestDTO, DoorsSummaryResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					// Only a 401 has an effect here. It may log in again, but the result of this
					// call is still null.
					await CheckUserLoginStatus(result.StatusCode);
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to return the specifics about all areas visible to the (calling) user.
		/// </summary>
		public async Task<List<VisibleAreaResponseDTO>> GetVisibleAreas()
		{
			try
			{
				var request = new IRequestDTO<VisibleAreaRequestDTO>
				{
					Endpoint = "areas/visible",
					Version = _endpointVersion,
					ContentType = "application/json",
				};

				using (var service = new HttpClientService<VisibleAreaRequestDTO, List<VisibleAreaResponseDTO>>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}

			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to return the details about all the areas in the system.
		/// </summary>
		public async Task<AreasSummaryResponseDTO> GetAreasSummary()
		{
			_hwAreas = await AreasSummaryGet();
			return _hwAreas;
		}

		/// <summary>
		/// This is called to return the details about all areas in the system that are available to the (calling) user.
		/// </summary>
		///
		private async Task<AreasSummaryResponseDTO> AreasSummaryGet()
		{
			try
			{
				var request = new IRequestDTO<AreasSummaryRequestDTO>
				{
					Endpoint = "areas",
					Version = _endpointVersion,
					ContentType = "application/json"
				};

				using (var service = new HttpClientService<AreasSummaryRequestDTO, AreasSummaryResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}

			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to return the details on the level of arming for the specified area for the current user.
		/// </summary>
		/// <param name="areaId">Area Id</param>
		public async Task<AreasArmResponseDTO> GetAreasArmInfo(string areaId)
		{
			try
			{
				var request = new IRequestDTO<AreasArmRequestDTO>
				{
					Endpoint = "areas/" + areaId + "/arming",
					Version = _endpointVersion,
					ContentType = "application/json"
				};

				using (var service = new HttpClientService<AreasArmRequestDTO, AreasArmResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}

			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to return the details about the current "state" of the area from the system's internal perspective.
		/// </summary>
		/// <param name="areaId">Area Id</param>
		public async Task<AreasStateResponseDTO> GetAreasState(string areaId)
		{
			try
			{
				var request = new IRequestDTO<AreasStateRequestDTO>
				{
					Endpoint = "areas/" + areaId + "/state",
					Version = _endpointVersion,
					ContentType = "application/json"
				};

				using (var service = new HttpClientService<AreasStateRequestDTO, AreasStateResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}

			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to perform an database defined action (defined by Activity Id) on a (specific) IR-EVO schedulable control.
		/// </summary>
		/// <param name="doorId">selected door Id</param>
		/// <param name="model">control door model</param>
		public async Task<DoorActivityResponseDTO> SetDoorActivity(string doorId, IRApiControlDoor model)
		{
			try
			{
				var request = new IRequestDTO<DoorActivityRequestDTO>
				{
					Endpoint = "doors/" + doorId + "/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new DoorActivityRequestDTO(model)
				};

				using (var service = new HttpClientService<DoorActivityRequestDTO, DoorActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Post(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}

			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to perform lock action for all the doors (defined all doors Guid) on a (specific) IR-EVO schedulable control.
		/// </summary>
		public async Task<DoorActivityResponseDTO> SetLockAllDoors()
		{
			try
			{
				var request = new IRequestDTO<DoorActivityRequestDTO>
				{
					Endpoint = "doors/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new DoorActivityRequestDTO(new IRApiControlDoor
					{
						Type = IRApiActivityType.ControlDoor,
						ControlAll = true
					})
				};

				using (var service = new HttpClientService<DoorActivityRequestDTO, DoorActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Post(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// Get the Input summary
		/// </summary>
		public async Task<InputsSummaryResponseDTO> GetInputsSummary()
		{
			_hwInputs = await InputsSummaryGet();
			return _hwInputs;
		}

		/// <summary>
		/// This is called to return the details and current state of all inputs (if any) in the system.
		/// </summary>
		///
		private async Task<InputsSummaryResponseDTO> InputsSummaryGet()
		{
			try
			{
				var request = new IRequestDTO<InputsSummaryRequestDTO>
				{
					Endpoint = "inputs",
					Version = _endpointVersion,
					ContentType = "application/json",
				};

				using (var service = new HttpClientService<InputsSummaryRequestDTO, InputsSummaryResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}

			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to perform an database defined action (defined by Activity Id) on a (specific) IR-EVO schedulable control.
		/// </summary>
		/// <param name="inputId">selected input Id</param>
		/// <param name="model">control input model</param>
		public async Task<InputActivityResponseDTO> SetInputActivity(string inputId, IRApiControlInput model)
		{
			// This method does not call CheckUserLoginStatus, so a 401 here returns null without a
			// fresh login or retry count.
			InputActivityResponseDTO result = null;

			try
			{
				var request = new IRequestDTO<InputActivityRequestDTO>
				{
					Endpoint = "inputs/" + inputId + "/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new InputActivityRequestDTO(model)
				};

				using (var service = new HttpClientService<InputActivityRequestDTO, InputActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var response = await service.Post(request);
					Log(1, $"{response.StatusCode}: {response.ResultString}");
					if (response.IsSuccess)
					{
						result = response.Result;
					}
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}

			return result;
		}

		/// <summary>
		/// Get the Output summary
		/// </summary>
		public async Task<OutputsSummaryResponseDTO> GetOutputsSummary()
		{
			_hwOutputs = await OutputsSummaryGet();
			return _hwOutputs;
		}

		/// <summary>
		/// This is called to return the details and current state of all outputs (if any) in the system.
		/// </summary>
		/// 
		private async Task<OutputsSummaryResponseDTO> OutputsSummaryGet()
		{
			try
			{
				var request = new IRequestDTO<OutputsSummaryRequestDTO>
				{
					Endpoint = "outputs",
					Version = _endpointVersion,
					ContentType = "application/json"
				};

				using (var service = new HttpClientService<OutputsSummaryRequestDTO, OutputsSummaryResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Get(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);

				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to perform an database defined action (defined by Activity Id) on a (specific) IR-EVO schedulable control.
		/// </summary>
		/// <param name="outputId">selected output Id</param>
		/// <param name="model">control output model</param>
		public async Task<OutputActivityResponseDTO> SetOutputActivity(string outputId, IRApiControlOutput model)
		{
			// Like SetInputActivity, a 401 here returns null without a fresh login.
			OutputActivityResponseDTO result = null;

			try
			{
				var request = new IRequestDTO<OutputActivityRequestDTO>
				{
					Endpoint = "outputs/" + outputId + "/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new OutputActivityRequestDTO(model)
				};

				using (var service = new HttpClientService<OutputActivityRequestDTO, OutputActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var response = await service.Post(request);
					Log(1, $"{response.StatusCode}: {response.ResultString}");
					if (response.IsSuccess)
					{
						result = response.Result;
					}
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return result;
		}

		/// <summary>
		/// This method sends a MonitorURL request.  This method can be used to monitor actions on two fronts, either from the perspective
		/// of overall State change (MonitorEntityStates Json object), or Activity change (MonitorActivityStates Json object).
		/// See the respective MonitorEntityStates and MonitorActivityStates methods in this class for more information
		/// </summary> 
		public async Task MonitorEntityStates()
		{
			// The flag is checked and set under the lock so that only one poll loop runs per
			// instance. A second caller returns at once instead of starting another loop.
			lock (_monitorLock)
			{
				if (alreadyPolling == true)
				{
					return;
				}
				alreadyPolling = true;
			}

			// The loop reads _monitorList and pollCancellationTokenSource from the fields on every
			// pass. It ends when the list is empty or the current source is cancelled. A failed or
			// null poll is logged and the loop goes straight round again.
			while (_monitorList.Count > 0)
			{
				if (pollCancellationTokenSource.IsCancellationRequested)
				{
					break;
				}

				try
				{
					var result = await MonitorEntityStatesSince(_lastUpdateTime, _monitorList);

					if (result != null)
					{
						// Each poll asks only for changes since the server's last reported
						// UpdateTime. This field is not reset by ReInitHardware, so a reconnect
						// continues from the previous time rather than "0".
						_lastUpdateTime = result.Result.UpdateTime;

						Log(1, $"Hardware:::: monitoring Thread: {Thread.CurrentThread.ManagedThreadId}, Update Time: {result.Result.UpdateTime}");

						// Each state item updates every summary that holds its Id, if the summary
						// was loaded. MonitorUpdated is raised for every item, including items
						// found in no summary.
						foreach (var item in result.Result.StateData)
						{
							if(HardwareAreas != null && HardwareAreas.Areas.ContainsKey(item.Id))
							{
								HardwareAreas.Areas[item.Id].CurrentState = item.PublicState;
								HardwareAreas.Areas[item.Id].LastStateChangeTime = result.Result.UpdateTime;
							}

							if (HardwareDoors != null && HardwareDoors.Doors.ContainsKey(item.Id))
							{
								HardwareDoors.Doors[item.Id].CurrentState = item.PublicState;
								HardwareDoors.Doors[item.Id].LastStateChangeTime = result.Result.UpdateTime;
							}

							if (HardwareInputs != null && HardwareInputs.Inputs.ContainsKey(item.Id))
							{
								HardwareInputs.Inputs[item.Id].CurrentState = item.PublicState;
								HardwareInputs.Inputs[item.Id].LastStateChangeTime = result.Result.UpdateTime;
							}
							if (HardwareOutputs != null && HardwareOutputs.Outputs.ContainsKey(item.Id))
							{
								HardwareOutputs.Outputs[item.Id].CurrentState = item.PublicState;
								HardwareOutputs.Outputs[item.Id].LastStateChangeTime = result.Result.UpdateTime;
							}

							MonitorUpdated?.Invoke(
								this,
								new DorteVioMonitorEventArgs
								{
									ID = result.Id,
									data = item
								}
							);
						}
					}
				}
				catch (Exception ex)
				{
					Log(1, $"monitor loop error: {ex}");
					Log(1, $"monitor loop error: {_monitorList.Count}");
				}
			}

			alreadyPolling = false;
		}

		/// <summary>
		/// Monitor the activity state of the server.
		/// </summary>
		/// 
		public async Task MonitorActivityStates(string ActivityID, string OriginatorID)
		{
			bool updateActivity = true;

			// An activity already followed is not followed twice; other activities are followed alongside it.
			if (_monitoredActivity.TryAdd(ActivityID, new MonitoredActivity
			{
				UnityIdentifier = OriginatorID,
				LastUpdate = string.Empty
			}) == false)
			{
				return;
			}

			// The loop runs only while this activity is still in the dictionary. Removing it,
			// clearing the dictionary or replacing it in ReInitHardware ends the loop at its next
			// check.
			while (_monitoredActivity.ContainsKey(ActivityID))
			{
				if (_activityMonitorCancellationTokenSource.Token.IsCancellationRequested)
				{
					// Clearing the whole dictionary on cancellation also ends every other activity
					// loop at its next check.
					_monitoredActivity.Clear();
					break;
				}

				try
				{
					var statusResult = await MonitorActivityStatesFetch(_monitoredActivity[ActivityID].LastUpdate, ActivityID);

					if (statusResult != null)
					{
						// AllSentMsgIds is sent back as the next lastUpdateId. Each fetch
						// therefore asks only for messages after those already received. It starts
						// as an empty string.
						_monitoredActivity[ActivityID].LastUpdate = statusResult.Result.AllSentMsgIds;

						Log(1, $"{Thread.CurrentThread.ManagedThreadId} : {statusResult.Result.AllSentMsgIds}");

						foreach (var info in statusResult.Result.Messages)
						{
							// A Success or Failure message means the activity is finished, so
							// tracking stops after this batch is reported.
							if (info.Type == ActivityProgressState.Success || info.Type == ActivityProgressState.Failure)
							{
								updateActivity = false;
							}

							Log(1, $"Activity Update: {info.Message}");
						}

						// The event carries the whole batch of messages from one fetch. It is
						// raised even when the batch holds no final message.
						ActivityUpdated?.Invoke(
							this,
							new DorteVioActivityEventArgs
							{
								ID = statusResult.Id,
								UnityIdentifier = _monitoredActivity[ActivityID].UnityIdentifier,
								Messages = statusResult.Result.Messages
							}
						);
					}
					if (updateActivity == false)
					{
						_monitoredActivity.TryRemove(ActivityID, out _);
						break;
					}
				}
				catch (Exception ex)
				{
					updateActivity = false;
					Log(1, $"Perform Update Error {ex}");
				}
			}
		}

		// This is called from the general page and based on the UI the visible area id is passed.
		public async Task<AreasActivityResponseDTO> SetAreaActivity(string areaId, IRApiControlArea model)
		{
			AreasActivityResponseDTO result = null;

			try
			{
				var request = new IRequestDTO<AreasActivityRequestDTO>
				{
					Endpoint = "areas/" + areaId + "/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new AreasActivityRequestDTO(model, string.Empty)
				};

				using (var service = new HttpClientService<AreasActivityRequestDTO, AreasActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var response = await service.Post(request);

					Log(1, $"{response.StatusCode}: {response.ResultString}");
					if (response.IsSuccess)
					{
						result = response.Result;
						Log(1, $"Success? {response.Message}");
						Log(1, "Starting Listener");
						#pragma warning disable CS4014
						// Tracking starts in the background for the ActivityId returned by the
						// server, with areaId as the originator. The warning is suppressed because
						// the task is deliberately not awaited. If the activity token is already
						// cancelled, the task never starts.
						Task.Run(async () =>
						{
							_activityMonitorCancellationTokenSource.Token.ThrowIfCancellationRequested();
							await MonitorActivityStates(result.ActivityId, areaId);
						}, _activityMonitorCancellationTokenSource.Token);
						#pragma warning restore CS4014
					}
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return result;
		}

		// This is called from the general page and based on the UI the visible area id is passed.
		public async Task<AreasActivityResponseDTO> SetAreaActivityByPin(string areaId, IRApiControlArea model, string pin)
		{
			AreasActivityResponseDTO result = null;

			try
			{
				var request = new IRequestDTO<AreasActivityRequestDTO>
				{
					Endpoint = "areas/" + areaId + "/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new AreasActivityRequestDTO(model, pin)
				};

				using (var service = new HttpClientService<AreasActivityRequestDTO, AreasActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var response = await service.Post(request);

					Log(1, $"{response.StatusCode}: {response.ResultString}");
					if (response.IsSuccess)
					{
						result = response.Result;
						Log(1, $"Success? {response.Message}");
						Log(1, "Starting Listener");
						// This is the same background tracking as SetAreaActivity. The only
						// difference is that the PIN travels in the request body.
						_ = Task.Run(async () =>
						{
							_activityMonitorCancellationTokenSource.Token.ThrowIfCancellationRequested();
							await MonitorActivityStates(result.ActivityId, areaId);
						}, _activityMonitorCancellationTokenSource.Token);
					}
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return result;
		}

		public async Task<UserDuressActivityResponseDTO> SetActivityUserDuress()
		{
			UserDuressActivityResponseDTO result = null;

			try
			{
				var request = new IRequestDTO<UserDuressActivityRequestDTO>
				{
					Endpoint = "doors/activity",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new UserDuressActivityRequestDTO(new IRApiControlActivityDuress()) // This is required as there is no object being passed in the payload but a request schema is expected
				};

				using (var service = new HttpClientService<UserDuressActivityRequestDTO, UserDuressActivityResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var response = await service.Post(request);
					Log(1, $"{response.StatusCode}: {response.ResultString}");
					if (response.IsSuccess)
					{

						result = response.Result;
					}
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Get the user roles details.
		/// </summary>
		/// <param name="pin">Pin</param>
		/// <returns></returns>
		public async Task<UserRecordResponseDTO> GetUserByPin(string pin)
		{
			UserRecordResponseDTO user = null;
			try
			{
				var request = new IRequestDTO<UserRecordRequestDTO>
				{
					Endpoint = "users/" + pin + "/byPin",
					Version = _endpointVersion,
					ContentType = "application/json"
				};

				using (var service = new HttpClientService<UserRecordRequestDTO, UserRecordResponseDTO>(_client, _sessionId))
				{

					// The PIN is masked in the log line. It is still part of the requested path.
					Log(1, _serverUrl + _endpointVersion + "users/****/byPin");

					var response = await service.Get(request);

					Log(1, $"{response.StatusCode}: {response.ResultString}");
					if (response.IsSuccess)
					{
						user = response.Result;
					}
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return user;
		}

		/// <summary>
		/// Verify that the user is allowed something.
		/// </summary>
		/// <param name="pin">Pin</param>
		/// <param name="item">Item to check, e.g. permission</param>
		/// <returns></returns>
		public async Task<bool> VerifyUserPermissions(string pin, string item)
		{
			var result = false;
			var user = await GetUserByPin(pin);
			if (user != null)
			{
				// This is an exact match on Item. A failed user lookup gives false.
				result = user.Permissions.Any(b => b.Item == item);
			}

			return result;
		}

		/// <summary>
		/// This is called to return the state of all the specified monitored objects.
		/// </summary> 
		public async Task<MonitorStatesResponseDTO> MonitorEntityStatesRequest(List<UpdateMonitorRequest> model)
		{
			try
			{
				// Every monitor entry is sent in one request to monitor/states.
				var request = new IRequestDTO<List<MonitorStatesRequestDTO>>
				{
					Endpoint = "monitor/states",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = model.Select(x => new MonitorStatesRequestDTO(x)).ToList()
				};

				using (var service = new HttpClientService<List<MonitorStatesRequestDTO>, MonitorStatesResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Post(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);
				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}
			return null;
		}

		/// <summary>
		/// This is called to ascertain the status of any activity.
		/// </summary> 
		public async Task<MonitorActivityStatesResponseDTO> MonitorActivityStatesRequest(string lastUpdateId, string activityId)
		{
			try
			{
				// This uses the same monitor/states endpoint, with a single activity entry.
				var request = new IRequestDTO<List<MonitorActivityStatesRequestDTO>>
				{
					Endpoint = "monitor/states",
					Version = _endpointVersion,
					ContentType = "application/json",
					Body = new List<MonitorActivityStatesRequestDTO>
					{
						new MonitorActivityStatesRequestDTO(lastUpdateId, activityId)
					}
				};

				using (var service = new HttpClientService<List<MonitorActivityStatesRequestDTO>, MonitorActivityStatesResponseDTO>(_client, _sessionId))
				{
					Log(1, _serverUrl + _endpointVersion + request.Endpoint);

					var result = await service.Post(request);
					Log(1, $"{result.StatusCode}: {result.ResultString}");
					if (result.IsSuccess)
					{
						return result.Result;
					}
					await CheckUserLoginStatus(result.StatusCode);

				}
			}
			catch (Exception ex)
			{
				Log(3, ex.Message);
			}

			return null;
		}
		#endregion Request (public)

		#endregion Data (public)

		#region Data (non public)

		#region Request (non public)

		/// <summary>
		/// Sets the time since the last update on all monitored objects and requests their states.
		/// </summary> 
		private async Task<MonitorStatesResponseDTO> MonitorEntityStatesSince(string lastUpdateTime, List<UpdateMonitorRequest> model)
		{
			// This writes into the shared UpdateMonitorRequest objects in _monitorList. The "0"
			// set by UpdateMonitorlist is replaced after the first poll.
			foreach (var mstate in model)
			{
				mstate.InputData.TimeSinceUpdate = lastUpdateTime;
			}

			return await MonitorEntityStatesRequest(model);
		}

		/// <summary>
		/// Requests the status of an activity.
		/// </summary> 
		private async Task<MonitorActivityStatesResponseDTO> MonitorActivityStatesFetch(string lastUpdateId, string activityId)
		{
			return await MonitorActivityStatesRequest(lastUpdateId, activityId);
		}

		/// <summary>
		/// This is called after a user does a log in.
		/// </summary> 
		private async Task CheckUserLoginStatus(HttpStatusCode code)
		{
			// On each 401 the retry counter rises before anything else. After the third 401,
			// SystemReady drops to false. Up to the ninth, the client logs in again. From the
			// tenth on, polling is cancelled and UserNotAuthorised is raised instead. Example:
			// counts 1 and 2 only log in again, 3 to 9 also clear readiness, and 10 stops. The
			// counter goes back to 0 on a successful login, on ReInitHardware, and when Username
			// or Password is set.
			if (code == HttpStatusCode.Unauthorized)
			{
				_loginTry++;
				if (_loginTry > 2)
				{
					SystemReady = false;
				}
				if (_loginTry < 10)
				{
					await Login();
				}
				else
				{
					pollCancellationTokenSource.Cancel();
					UserNotAuthorised?.Invoke(this, new DorteVioUserEventArgs() { Username = _username });
				}
			}
		}

		#endregion Request (non public)
		#endregion Data (non public)

		#region IDisposable Support

		/// <summary>
		/// Closes the monitoring of the DorsaRio.
		/// </summary>
		public void Dispose()
		{
			// Monitoring is stopped before the client is disposed, so loops see cancellation
			// rather than failing on a disposed client.
			StopMonitor();
			_client?.Dispose();
		}

		#endregion IDisposable Support
	}
}
