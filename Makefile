WORK = work
MCS = mcs -nologo -target:library -r:System.Web -r:System.Xml

all: src/bin/CarCare.dll

src/bin/MobileControls.dll: stubs/MobileControls.cs
	mkdir -p src/bin
	$(MCS) -out:$@ $<

src/bin/CarCare.dll: src/bin/MobileControls.dll src/*.cs
	$(MCS) -r:$< -out:$@ src/*.cs

run: all
	mkdir -p $(WORK)/C:/Jalvoro $(WORK)/nginx/tmp
	cp -n data/*.xml $(WORK)/C:/Jalvoro/
	cd $(WORK) && MONO_IOMAP=all fastcgi-mono-server4 --applications=/:$(CURDIR)/src --socket=tcp:127.0.0.1:9000 & \
	trap 'kill $$!' EXIT INT TERM; \
	nginx -e stderr -p $(abspath $(WORK))/nginx/ -c $(CURDIR)/nginx.conf -g 'daemon off;'

test: all
	python3 -m unittest discover -v -s tests

.PHONY: all run test
