#!/usr/bin/python3
# SQL Server 替身（stand-in）：在 127.0.0.1:1433 上讲 System.Data.SqlClient 所用的 TDS 消息
# （prelogin、login、SQL batch、事务的开始/提交/回滚、错误），把每条语句交给 PostgreSQL 执行。
# 登录的用户名、密码、数据库就是 PostgreSQL 的用户名、密码、数据库；所有列以 nvarchar 文本返回。
# 唯一的方言改写：T-SQL 的 "delete 表 where" 改为 "delete from 表 where"。
import re, socketserver, struct
import psycopg2

PACKET = 4096
DELETE = re.compile(r"^\s*delete\s+(?!from\b)", re.I)


def text(s):
	return s.encode("utf-16-le")


def b_varchar(s):
	return bytes([len(s)]) + text(s)


def done(status=0x10, count=0):
	return struct.pack("<BHHQ", 0xFD, status, 0, count)


def error(number, cls, message):
	body = struct.pack("<iBBH", number, 1, cls, len(message)) + text(message) + b_varchar("Sys") + b_varchar("") + struct.pack("<i", 1)
	return struct.pack("<BH", 0xAA, len(body)) + body + done(0x02)


def envchange(kind, new, old):
	body = bytes([kind, len(new)]) + new + bytes([len(old)]) + old
	return struct.pack("<BH", 0xE3, len(body)) + body


def rows(cursor):
	out = struct.pack("<BH", 0x81, len(cursor.description))
	for column in cursor.description:
		out += struct.pack("<IHBH", 0, 0x0001, 0xE7, 8000) + b"\x04\x08\xd0\x00\x34" + b_varchar(column.name)
	count = 0
	for row in cursor.fetchall():
		out += b"\xd1"
		for value in row:
			if value is None:
				out += b"\xff\xff"
			else:
				data = text(str(value))
				out += struct.pack("<H", len(data)) + data
		count += 1
	return out + done(0x10, count)


class Session(socketserver.BaseRequestHandler):
	def read(self, n):
		data = b""
		while len(data) < n:
			chunk = self.request.recv(n - len(data))
			if not chunk:
				raise EOFError
			data += chunk
		return data

	def message(self):
		payload = b""
		while True:
			kind, status, length = struct.unpack(">BBH", self.read(8)[:4])
			payload += self.read(length - 8)
			if status & 0x01:
				return kind, payload

	def send(self, payload, kind=0x04):
		for i in range(0, max(len(payload), 1), PACKET - 8):
			part = payload[i:i + PACKET - 8]
			last = 1 if i + PACKET - 8 >= len(payload) else 0
			self.request.sendall(struct.pack(">BBHHBB", kind, last, len(part) + 8, 0, 1, 0) + part)

	def handle(self):
		self.db = None
		try:
			while True:
				kind, payload = self.message()
				if kind == 0x12:
					self.send(self.prelogin())
				elif kind == 0x10:
					self.send(self.login(payload))
				elif kind == 0x01:
					self.send(self.batch(payload[struct.unpack("<I", payload[:4])[0]:].decode("utf-16-le")))
				elif kind == 0x0E:
					self.send(self.transaction(payload[struct.unpack("<I", payload[:4])[0]:]))
		except (EOFError, ConnectionError):
			pass
		finally:
			if self.db is not None:
				self.db.close()

	def prelogin(self):
		options = [(0, b"\x0f\x00\x07\xd0\x00\x00"), (1, b"\x02"), (2, b"\x00"), (3, b"\x00\x00\x00\x00"), (4, b"\x00")]
		head, data, offset = b"", b"", 5 * len(options) + 1
		for token, value in options:
			head += struct.pack(">BHH", token, offset + len(data), len(value))
			data += value
		return head + b"\xff" + data

	def login(self, payload):
		def field(at):
			offset, length = struct.unpack("<HH", payload[at:at + 4])
			return payload[offset:offset + 2 * length]
		# 密码：每个字节先与 0xA5 异或，再交换高低四位
		password = bytes(((b ^ 0xA5) << 4 & 0xF0) | ((b ^ 0xA5) >> 4) for b in field(44))
		try:
			self.db = psycopg2.connect(host="localhost", dbname=field(68).decode("utf-16-le"),
				user=field(40).decode("utf-16-le"), password=password.decode("utf-16-le"))
		except psycopg2.Error as e:
			return error(18456, 14, "Login failed: " + str(e).strip())
		self.db.autocommit = True
		ack = b"\x01\x74\x00\x00\x04" + b_varchar("Sys TDS stand-in") + b"\x0f\x00\x07\xd0"
		return struct.pack("<BH", 0xAD, len(ack)) + ack + done(0)

	def batch(self, sql):
		try:
			with self.db.cursor() as cursor:
				cursor.execute(DELETE.sub("delete from ", sql))
				if cursor.description is None:
					return done(0x10, max(cursor.rowcount, 0))
				return rows(cursor)
		except psycopg2.Error as e:
			return error(50000, 16, str(e).strip())

	def transaction(self, request):
		descriptor = struct.pack("<Q", 1)
		kind = struct.unpack("<H", request[:2])[0]
		try:
			with self.db.cursor() as cursor:
				if kind == 5:
					cursor.execute("begin")
					return envchange(8, descriptor, b"") + done(0)
				cursor.execute("commit" if kind == 7 else "rollback")
				return envchange(9 if kind == 7 else 10, b"", descriptor) + done(0)
		except psycopg2.Error as e:
			return error(50000, 16, str(e).strip())


class Server(socketserver.ThreadingTCPServer):
	allow_reuse_address = True
	daemon_threads = True


if __name__ == "__main__":
	Server(("127.0.0.1", 1433), Session).serve_forever()
