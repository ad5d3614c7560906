# Drives the call-centre page as served by `make run`, on a copy of data/ in a temporary working folder.
import os, pathlib, re, shutil, signal, subprocess, tempfile, time, unittest, urllib.parse, urllib.request

URL = "http://127.0.0.1:8080/CallCenter.aspx"
WORK = tempfile.mkdtemp()
CALLS = os.path.join(WORK, "C:", "Jalvoro", "Calls.xml")

def setUpModule():
	global server
	server = subprocess.Popen(["make", "run", "WORK=" + WORK], start_new_session=True, stdout=subprocess.DEVNULL)
	for _ in range(60):
		try:
			return urllib.request.urlopen(URL, timeout=60).read()
		except OSError:
			time.sleep(1)

def tearDownModule():
	os.killpg(server.pid, signal.SIGTERM)
	server.wait()
	shutil.rmtree(WORK)

def post(page, **fields):
	fields.update(re.findall(r'type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"', page))
	return urllib.request.urlopen(URL, urllib.parse.urlencode(fields).encode()).read().decode()

def options(page, name):
	return re.findall(r'<option[^>]*>([^<]*)</option>', page.split('name="%s"' % name)[1].split("</select>")[0])

class CallCenterTest(unittest.TestCase):
	def setUp(self):
		shutil.copy("data/Calls.xml", CALLS)

	def logon(self, user="alice", password="wrench"):
		return post(urllib.request.urlopen(URL).read().decode(), TextBox1=user, TextBox2=password, cmdSubmit="Log on")

	def view(self, option):
		return post(self.logon(), lstOptions=option, cmdLoad="View")

	def test_logon(self):
		self.assertIn('name="lstOptions"', self.logon())

	def test_logon_refused(self):
		page = self.logon("", "")
		self.assertIn("Enter your user name", page)
		self.assertIn("Enter your password", page)
		self.assertIn("Invalid User Name", self.logon("carol", "wrench"))
		page = self.logon("alice", "spanner")
		self.assertIn("Invalid Password", page)
		self.assertNotIn('name="lstOptions"', page)

	def test_view_unattended(self):
		page = self.view("viewUnattended")
		self.assertEqual(options(page, "lstUnattended"), ["1001: Flat tyre on the ring road", "1003: Engine warning light is on"])

	def test_back_then_view_pending(self):
		page = post(self.view("viewUnattended"), cmdBack2="Back")
		self.assertIn('name="lstOptions"', page)
		page = post(page, lstOptions="viewPending", cmdLoad="View")
		self.assertEqual(options(page, "lstPending"), ["1002: Battery will not hold a charge", "1005: Windscreen chipped"])

	def test_accept_call(self):
		viewed = self.view("viewUnattended")
		for _ in range(2): # then again from a page that still lists the accepted call
			page = post(viewed, lstUnattended="1001: Flat tyre on the ring road", cmdAcceptCall="Accept")
			self.assertEqual(options(page, "lstUnattended"), ["1003: Engine warning light is on"])
			self.assertIn('id="1001" status="Pending">', pathlib.Path(CALLS).read_text())

	def test_complete_call(self):
		viewed = self.view("viewPending")
		for _ in range(2): # then again from a page that still lists the completed call
			page = post(viewed, lstPending="1002: Battery will not hold a charge", cmdUpdate="Complete")
			self.assertEqual(options(page, "lstPending"), ["1005: Windscreen chipped"])
			self.assertIn('id="1002" status="Complete">', pathlib.Path(CALLS).read_text())
